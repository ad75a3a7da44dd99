/*
 * Groups a Product_Categorys record with input and output sums and an error quantity, none of
 * which is computed here.
 */
namespace Billiards_Manage_Software.Models
{
    internal class Cus_Check_List_Orders
    {
        public Product_Categorys Product_Categorys { get; set; }
        public int Sum_Input { get; set; }
        public int Sum_Ouput { get; set; }
        public int Error_Quantity { get; set; }
    }
}
