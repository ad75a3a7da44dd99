/*
 * Wraps one CheckOut_Historys record together with its row number Stt.
 */
namespace Billiards_Manage_Software.Models
{
    internal class Cus_Checkout_Historys
    {
        public int Stt { get; set; }
        public CheckOut_Historys CheckOut { get; set; }
    }
}
