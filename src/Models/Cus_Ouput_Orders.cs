/*
 * Pairs an Ouput_Orders record with a row number, the customer name and a status string.
 */
namespace Billiards_Manage_Software.Models
{
    public class Cus_Ouput_Orders
    {
        public int Stt { get; set; }
        public string Customer_Name { get; set; }
        public Ouput_Orders Output_Order { get; set; }
        public string Status { get; set; }
    }
}
