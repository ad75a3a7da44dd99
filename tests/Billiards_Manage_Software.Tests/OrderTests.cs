using System;
using System.Linq;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    public class OrderTests
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 5);

        /// <summary>
        /// The order list of a day: each game with its customer (id kept as text), staff and the
        /// total of the products sold to it; a game with no customer and no products shows nulls.
        /// Each product order with its customer, staff and paid state.
        /// </summary>
        [Fact]
        public void OrdersOfADayCarryNamesAndTotals()
        {
            FakeContext data = FakeContext.Install();
            data.Customers.Add(new Customer { Id = 1, Real_Name = "An" });
            data.Users.Add(new User { Id = 2, Real_Name = "Bình" });
            data.Game_Orders.Add(new Game_Orders { Id = 5, Id_Customer = "1", Id_Staff = 2, Price_Game = 9000, Created_Date = Day.AddHours(10) });
            data.Game_Orders.Add(new Game_Orders { Id = 6, Price_Game = 3000, Created_Date = Day.AddHours(11) });
            data.Ouput_Orders.Add(new Ouput_Orders { Id = 1, Id_Game = 5, Id_Customer = 1, Staff_Name = "Bình", Product_Price = 20000, Created_Date = Day.AddHours(10) });
            data.Ouput_Orders.Add(new Ouput_Orders { Id = 2, Id_Game = 5, Product_Price = 5000, Paid_Date = Day.AddHours(12), Created_Date = Day.AddHours(10) });

            OrderViewModels vm = new OrderViewModels { Start_Filter_Date = Day, End_Filter_Date = Day };
            vm.Filter_Order_Command.Execute(null);

            Cus_Game_Orders game = vm.List_Game_Orders.Single(c => c.Game_Order.Id == 5);
            Assert.Equal(("An", "Bình", 25000), (game.Customer_Name, game.Staff_Name, game.Total_Price_Product.Value));
            Cus_Game_Orders empty = vm.List_Game_Orders.Single(c => c.Game_Order.Id == 6);
            Assert.Null(empty.Customer_Name);
            Assert.Null(empty.Total_Price_Product);
            Assert.Equal(new[] { 1, 2 }, vm.List_Ouput_Orders.Select(c => c.Stt));
            Assert.Equal("An", vm.List_Ouput_Orders[0].Customer_Name);
            Assert.Equal("Bình", vm.List_Ouput_Orders[0].Output_Order.Staff_Name);
            Assert.NotEqual(vm.List_Ouput_Orders[0].Status, vm.List_Ouput_Orders[1].Status);
        }

        /// <summary>
        /// The range runs from the first day's 00:00:00 to the last day's 23:59:59 whatever the
        /// times picked; orders a second outside it are left out.
        /// </summary>
        [Fact]
        public void OrdersOutsideTheRangeAreLeftOut()
        {
            FakeContext data = FakeContext.Install();
            DateTime[] times = { Day.AddSeconds(-1), Day, Day.AddDays(2).AddHours(23).AddMinutes(59).AddSeconds(59), Day.AddDays(3) };
            for (int i = 0; i < times.Length; i++)
            {
                data.Game_Orders.Add(new Game_Orders { Id = i + 1, Created_Date = times[i] });
                data.Ouput_Orders.Add(new Ouput_Orders { Id = i + 1, Created_Date = times[i] });
            }

            OrderViewModels vm = new OrderViewModels { Start_Filter_Date = Day.AddHours(9), End_Filter_Date = Day.AddDays(2).AddHours(9) };
            vm.Filter_Order_Command.Execute(null);

            Assert.Equal(new[] { 2, 3 }, vm.List_Game_Orders.Select(c => c.Game_Order.Id));
            Assert.Equal(new[] { 2, 3 }, vm.List_Ouput_Orders.Select(c => c.Output_Order.Id));
        }

        /// <summary>
        /// Stock check of a day: received and sold are summed per product within the day, and
        /// Error_Quantity = received - sold - stock held. A product with no sales shows 0 sold.
        /// </summary>
        [Fact]
        public void StockCheckSumsReceivedAndSoldAgainstStock()
        {
            FakeContext data = FakeContext.Install();
            data.Product_Categorys.Add(new Product_Categorys { Id = 1, Vn_Product_Name = "Bia", Quantity = 6 });
            data.Product_Categorys.Add(new Product_Categorys { Id = 2, Vn_Product_Name = "Nước", Quantity = 4 });
            data.Input_Orders.Add(new Input_Orders { Id = 1, Id_Product = 1, Product_Quantity = 10, Created_Date = Day.AddHours(9) });
            data.Input_Orders.Add(new Input_Orders { Id = 2, Id_Product = 1, Product_Quantity = 5, Created_Date = Day.AddDays(-1) });
            data.Input_Orders.Add(new Input_Orders { Id = 3, Id_Product = 2, Product_Quantity = 4, Created_Date = Day.AddHours(9) });
            data.Ouput_Orders.Add(new Ouput_Orders { Id = 1, Id_Product = 1, Product_Quantity = 2, Created_Date = Day.AddHours(20) });
            data.Ouput_Orders.Add(new Ouput_Orders { Id = 2, Id_Product = 1, Product_Quantity = 1, Created_Date = Day.AddHours(21) });

            CheckListOrdersViewModels vm = new CheckListOrdersViewModels { Start_Filter_Date = Day, End_Filter_Date = Day };
            vm.Filter_Check_List_Command.Execute(null);

            Cus_Check_List_Orders beer = vm.List_Check_List_Orders.Single(c => c.Product_Categorys.Id == 1);
            Assert.Equal((10, 3, 1), (beer.Sum_Input, beer.Sum_Ouput, beer.Error_Quantity));
            Cus_Check_List_Orders water = vm.List_Check_List_Orders.Single(c => c.Product_Categorys.Id == 2);
            Assert.Equal((4, 0, 0), (water.Sum_Input, water.Sum_Ouput, water.Error_Quantity));
        }
    }
}
