/*
 * Holds a numeric Id and a Name_Type label, with no behaviour.
 */
namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    public class Event_Discount_Types
    {
        public int Id { get; set; }
        public string Name_Type { get; set; }
    }
}
