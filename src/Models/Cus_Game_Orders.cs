/*
 * Pairs a Game_Orders record with a row number, the customer and staff names, and a nullable total
 * product price.
 */
namespace Billiards_Manage_Software.Models
{
    public class Cus_Game_Orders
    {
        public int Stt { get; set; }
        public string Customer_Name { get; set; }
        public string Staff_Name { get; set; }
        public Game_Orders Game_Order { get; set; }
        public int? Total_Price_Product { get; set; }
    }
}
