/*
 * Pairs an Stt number with a Unit_Product entity; neither auto property makes a
 * change-notification call.
 */
namespace Billiards_Manage_Software.Models
{
    class Cus_Unit_Product
    {
        public int Stt { get; set; }
        public Unit_Product Unit_Product { get; set; }
    }
}
