/*
 * Pairs an Accumulate record with a row number Stt and the staff and customer display names.
 */
namespace Billiards_Manage_Software.Models
{
    internal class Cus_Accumulates
    {
        public int Stt { get; set; }
        public Accumulate Accumulate { get; set; }
        public string Staff_Name { get; set; }
        public string Customer_Name { get; set; }
    }
}
