using System;
using System.Linq;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    public class DetailTableTests
    {
        /// <summary>
        /// The detail list holds the table's unpaid games and products, each row keeping its
        /// entity for SearchCustomer and TransformTable; paid rows and other tables stay out.
        /// </summary>
        [Fact]
        public void LoadShowsTheTablesUnpaidGamesAndProducts()
        {
            FakeContext data = FakeContext.Install();
            Game_Orders game = new Game_Orders { Id = 1, Id_Table = 3, Start_Time = DateTime.Now, Price_Game = 500 };
            Ouput_Orders product = new Ouput_Orders { Id = 1, Id_Table = 3, Id_Game = 1, Product_Name = "Coca", Product_Price = 40 };
            data.Game_Orders.Add(game);
            data.Game_Orders.Add(new Game_Orders { Id = 2, Id_Table = 3, End_Time = DateTime.Now, Paid_Date = DateTime.Now });
            data.Ouput_Orders.Add(product);
            data.Ouput_Orders.Add(new Ouput_Orders { Id = 2, Id_Table = 4 });
            DetailTableNewVersionViewModel vm = new DetailTableNewVersionViewModel { Id_Table = 3 };

            vm.Load_Orders();

            Assert.Equal(2, vm.List_Orders.Count);
            Assert.Same(game, vm.List_Orders[0].Game_Order_Item);
            Assert.False(vm.List_Orders[0].Is_Product);
            Assert.Same(product, vm.List_Orders[1].Output_Order_Item);
            Assert.True(vm.List_Orders[1].Is_Product);
            Assert.Equal(40, vm.List_Orders[1].Total_Price);
        }

        /// <summary>
        /// A product goes on the table's running game, sold by the staff on sale, priced at its
        /// sale price, and leaves stock; with no running game it cannot be pushed.
        /// </summary>
        [Fact]
        public void PushPutsTheProductOnTheRunningGameAndTakesStock()
        {
            FakeContext data = FakeContext.Install();
            Game_Orders game = new Game_Orders { Id = 9, Id_Table = 3, Start_Time = DateTime.Now, End_Time = DateTime.Now };
            Product_Categorys coca = new Product_Categorys { Id = 4, Vn_Product_Name = "Coca", Kr_Product_Name = "Coca", Price_Ouput = 20, Quantity = 10 };
            data.Game_Orders.Add(game);
            data.Product_Categorys.Add(coca);
            LoginWindowViewModels login = new LoginWindowViewModels { Id_Login = 5, Name_Login = "Boss", Id_Sale = 7, Name_Sale = "Sale" };
            DetailTableNewVersionViewModel vm = new DetailTableNewVersionViewModel { Id_Table = 3, Selected_Product_Item = coca, Product_Quantity = 2 };
            vm.Load_Orders();
            Assert.False(vm.Push_Product_Command.CanExecute(null));
            game.End_Time = null;
            vm.Load_Orders();
            Assert.True(vm.Push_Product_Command.CanExecute(null));

            vm.Push_Product();
            login.Id_Sale = null;
            login.Name_Sale = null;

            Ouput_Orders sold = data.Ouput_Orders.Single();
            Assert.Equal(new int?[] { 3, 9, 4, 20, 2, 40, 7 }, new[] { sold.Id_Table, sold.Id_Game, sold.Id_Product, sold.Price_Unit, sold.Product_Quantity, sold.Product_Price, sold.Id_Staff });
            Assert.Equal("Sale", sold.Staff_Name);
            Assert.NotNull(sold.Created_Date);
            Assert.Null(sold.Paid_Date);
            Assert.Equal(8, coca.Quantity);
            Assert.Equal(2, vm.List_Orders.Count);
        }

        /// <summary>
        /// A table is paid only once its game is stopped; payment marks every unpaid game and
        /// product of the table with the date and Type_Paid, and leaves other tables unpaid.
        /// </summary>
        [Fact]
        public void PayWaitsForTheStoppedGameThenMarksTheTablesRows()
        {
            FakeContext data = FakeContext.Install();
            Game_Orders game = new Game_Orders { Id = 1, Id_Table = 3, Start_Time = DateTime.Now };
            Ouput_Orders product = new Ouput_Orders { Id = 1, Id_Table = 3, Product_Price = 40 };
            Ouput_Orders other = new Ouput_Orders { Id = 2, Id_Table = 4, Product_Price = 40 };
            data.Game_Orders.Add(game);
            data.Ouput_Orders.Add(product);
            data.Ouput_Orders.Add(other);
            DetailTableNewVersionViewModel vm = new DetailTableNewVersionViewModel { Id_Table = 3 };
            vm.Load_Orders();
            Assert.False(vm.Pay_Command.CanExecute("1"));
            game.End_Time = DateTime.Now;
            vm.Load_Orders();
            Assert.True(vm.Pay_Command.CanExecute("1"));

            vm.Pay_Table(1);

            Assert.NotNull(game.Paid_Date);
            Assert.NotNull(product.Paid_Date);
            Assert.Equal((byte?)1, game.Type_Paid);
            Assert.Equal((byte?)1, product.Type_Paid);
            Assert.Null(other.Paid_Date);
            Assert.Empty(vm.List_Orders);
        }

        /// <summary>
        /// With an empty box the return cannot be confirmed, so no null reaches the order's
        /// quantity and price or the stock.
        /// </summary>
        [Fact]
        public void MinusQuantityOkIsDisabledWithAnEmptyBox()
        {
            MinusQuantityViewModels vm = new MinusQuantityViewModels { Id_Ouput_Orders = 1, Cus_Product_Quantity = null };
            Assert.False(vm.Minus_Product_Quantity_Ok.CanExecute(null));
            vm.Cus_Product_Quantity = 2;
            Assert.True(vm.Minus_Product_Quantity_Ok.CanExecute(null));
        }
    }
}
