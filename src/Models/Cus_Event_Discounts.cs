/*
 * Pairs an Event_Discounts record with a row number and an Event_Type string.
 */
namespace Billiards_Manage_Software.Models
{
    internal class Cus_Event_Discounts
    {
        public int Stt { get; set; }
        public Event_Discounts Event_Discount { get; set; }
        public string Event_Type { get; set; }
    }
}
