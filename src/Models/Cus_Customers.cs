/*
 * Pairs a Customer with an int Accumulate, separate from the Customer's own byte? Accumulate.
 */
namespace Billiards_Manage_Software.Models
{
    public class Cus_Customers
    {
        public Customer Customer { get; set; }
        public int Accumulate { get; set; }
    }
}
