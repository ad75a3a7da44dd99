using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// View model of DetailTableNewVersion, the detail window of a table's orders.
    /// </summary>
    class DetailTableNewVersionViewModel : BaseViewModels
    {
        // Set by the opener: the table shown, and the home page whose tiles and serial ports it uses.
        public int Id_Table;
        public HomePageViewModels Home_Page;
        // The window's list, handed to SearchCustomer and TransformTable for its selected rows.
        public ListView List_Game_Orders;
        private ObservableCollection<Game_And_Product_Orders> _List_Orders = new ObservableCollection<Game_And_Product_Orders>();
        private Game_And_Product_Orders _Selected_Order_Item;
        private ObservableCollection<Product_Categorys> _List_Products = new ObservableCollection<Product_Categorys>();
        private Product_Categorys _Selected_Product_Item;
        private int? _Product_Quantity = 1;

        public ObservableCollection<Game_And_Product_Orders> List_Orders
        {
            get { return _List_Orders; }
            set { _List_Orders = value; OnPropertyChanged("List_Orders"); }
        }
        public Game_And_Product_Orders Selected_Order_Item
        {
            get { return _Selected_Order_Item; }
            set { _Selected_Order_Item = value; OnPropertyChanged("Selected_Order_Item"); }
        }
        public ObservableCollection<Product_Categorys> List_Products
        {
            get { return _List_Products; }
            set { _List_Products = value; OnPropertyChanged("List_Products"); }
        }
        public Product_Categorys Selected_Product_Item
        {
            get { return _Selected_Product_Item; }
            set { _Selected_Product_Item = value; OnPropertyChanged("Selected_Product_Item"); }
        }
        public int? Product_Quantity
        {
            get { return _Product_Quantity; }
            set { _Product_Quantity = value; OnPropertyChanged("Product_Quantity"); }
        }

        public System.Windows.Input.ICommand WindowLoaded { get; set; }
        public System.Windows.Input.ICommand Auto_Search_Product { get; set; }
        public System.Windows.Input.ICommand Push_Product_Command { get; set; }
        public System.Windows.Input.ICommand Open_Minus_Quantity { get; set; }
        public System.Windows.Input.ICommand Open_Search_Customer { get; set; }
        public System.Windows.Input.ICommand Open_Transform_Table { get; set; }
        public System.Windows.Input.ICommand Pay_Command { get; set; }

        public DetailTableNewVersionViewModel()
        {
            WindowLoaded = new RelayCommand<object>((p) => { if (p == null) return false; return true; }, (p) =>
            {
                List_Game_Orders = p as ListView;
                // SearchCustomer reopens the window with the old window's list: its view model
                // knows the table and the home page (for the window's own list it is this one).
                DetailTableNewVersionViewModel Opener = List_Game_Orders.DataContext as DetailTableNewVersionViewModel;
                Id_Table = Opener.Id_Table;
                Home_Page = Opener.Home_Page;
                Load_Orders();
            });
            // The parameter is the search TextBox; an empty box clears the list.
            Auto_Search_Product = new RelayCommand<object>((p) => { if (p == null) return false; return true; }, (p) =>
            {
                string Search_Key = (p as TextBox).Text;
                if (string.IsNullOrEmpty(Search_Key) == false)
                {
                    List_Products = new ObservableCollection<Product_Categorys>(DataProvider.Ins.Data.Product_Categorys.Where(c => c.Kr_Product_Name.Contains(Search_Key) || c.Vn_Product_Name.Contains(Search_Key)));
                }
                else
                {
                    List_Products = new ObservableCollection<Product_Categorys>();
                }
            });
            // Products go on the table only while a game runs on it (Cus_All_Game_And_Products.Is_Visible).
            Push_Product_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Product_Item == null || !(Product_Quantity > 0)) return false;
                return List_Orders.Any(c => !c.Is_Product && c.End_Time == null);
            }, (p) =>
            {
                Push_Product();
                Refresh_Tile();
            });
            Open_Minus_Quantity = new RelayCommand<object>((p) => { if (Selected_Order_Item == null || !Selected_Order_Item.Is_Product) return false; return true; }, (p) =>
            {
                MinusQuantity Minus_Window = new MinusQuantity();
                (Minus_Window.DataContext as MinusQuantityViewModels).Id_Ouput_Orders = Selected_Order_Item.Id;
                Minus_Window.ShowDialog();
                Load_Orders();
                Refresh_Tile();
            });
            // This window closes; SearchCustomer opens it again once the customer is attached.
            Open_Search_Customer = new RelayCommand<object>((p) => { if (p == null || Selected_Order_Item == null) return false; return true; }, (p) =>
            {
                SearchCustomer Search_Window = new SearchCustomer();
                (Search_Window.DataContext as SearchCustomerViewModels).List_Game_Orders = List_Game_Orders;
                (p as Window).Close();
                Search_Window.ShowDialog();
            });
            // TransformTable writes clock commands (W time, S) to Serial_Port and on/off ones to
            // Serial_Port_On_Off: the home page's clock board and relay board. Once it closes, the
            // home page is rebuilt from the database, so its tiles and timers follow the moved games.
            Open_Transform_Table = new RelayCommand<object>((p) => { if (Selected_Order_Item == null) return false; return true; }, (p) =>
            {
                TransformTable Transform_Window = new TransformTable();
                TransformTableViewModels Transform_VM = Transform_Window.DataContext as TransformTableViewModels;
                Transform_VM.List_Game_Orders = List_Game_Orders;
                Transform_VM.Id_Table = Id_Table;
                Transform_VM.Serial_Port = Home_Page.serial_timmer;
                Transform_VM.Serial_Port_On_Off = Home_Page.serial;
                Transform_Window.ShowDialog();
                Home_Page.WindowLoaded.Execute(null);
                Load_Orders();
                Refresh_Tile();
            });
            // A running game is still timed and billed by the home page, so the table is paid only
            // once its game is stopped. The parameter is Type_Paid: none for cash, 1 for transfer.
            Pay_Command = new RelayCommand<object>((p) =>
            {
                if (List_Orders.Count == 0) return false;
                return List_Orders.All(c => c.Is_Product || c.End_Time != null);
            }, (p) =>
            {
                Pay_Table(p == null ? (byte?)null : Convert.ToByte(p));
                Refresh_Tile();
            });
        }

        /// <summary>
        /// Fills the list with the table's unpaid games, then its unpaid products.
        /// </summary>
        public void Load_Orders()
        {
            List<Customer> Customers = DataProvider.Ins.Data.Customers.ToList();
            List_Orders = new ObservableCollection<Game_And_Product_Orders>();
            foreach (Game_Orders Game in DataProvider.Ins.Data.Game_Orders.Where(c => c.Id_Table == Id_Table && c.Paid_Date == null).OrderBy(c => c.Created_Date).ToList())
            {
                List_Orders.Add(new Game_And_Product_Orders
                {
                    Stt = List_Orders.Count + 1,
                    Id = Game.Id,
                    Start_Time = Game.Start_Time,
                    End_Time = Game.End_Time,
                    Quantity = Game.Count_Minutes,
                    Price_Per_Unit = Game.Price_Unit,
                    Total_Price = Game.Price_Game,
                    Id_Customer = Game.Id_Customer,
                    Customer_Name = Customers.Where(c => c.Id.ToString() == Game.Id_Customer).SingleOrDefault()?.Real_Name,
                    Created_Date = Game.Created_Date,
                    Game_Order_Item = Game
                });
            }
            foreach (Ouput_Orders Ouput in DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Id_Table == Id_Table && c.Paid_Date == null).OrderBy(c => c.Created_Date).ToList())
            {
                List_Orders.Add(new Game_And_Product_Orders
                {
                    Stt = List_Orders.Count + 1,
                    Id = Ouput.Id,
                    Is_Product = true,
                    Item_Name = Ouput.Product_Name,
                    Quantity = Ouput.Product_Quantity,
                    Price_Per_Unit = Ouput.Price_Unit,
                    Total_Price = Ouput.Product_Price,
                    Id_Game = Ouput.Id_Game,
                    Id_Staff = Ouput.Id_Staff,
                    Id_Customer = Ouput.Id_Customer?.ToString(),
                    Customer_Name = Customers.Where(c => c.Id == Ouput.Id_Customer).SingleOrDefault()?.Real_Name,
                    Created_Date = Ouput.Created_Date,
                    Output_Order_Item = Ouput
                });
            }
        }

        /// <summary>
        /// Sells Product_Quantity of the chosen product to the table's running game, by the staff
        /// on sale (else the one logged in), and takes it from stock.
        /// </summary>
        public void Push_Product()
        {
            Game_Orders Game = List_Orders.Where(c => !c.Is_Product && c.End_Time == null).First().Game_Order_Item;
            LoginWindowViewModels Login = new LoginWindowViewModels();
            DataProvider.Ins.Data.Ouput_Orders.Add(new Ouput_Orders
            {
                Id_Product = Selected_Product_Item.Id,
                Id_Table = Id_Table,
                Product_Name = CultureInfo.CurrentCulture.ToString() == "vi-VN" ? Selected_Product_Item.Vn_Product_Name : Selected_Product_Item.Kr_Product_Name,
                Price_Unit = Selected_Product_Item.Price_Ouput,
                Product_Quantity = Product_Quantity,
                Product_Price = Product_Quantity * Selected_Product_Item.Price_Ouput,
                Id_Staff = Login.Id_Sale != null ? Login.Id_Sale : Login.Id_Login,
                Staff_Name = Login.Id_Sale != null ? Login.Name_Sale : Login.Name_Login,
                Created_Date = DateTime.Now,
                Paid_Date = null,
                Id_Game = Game.Id
            });
            Selected_Product_Item.Quantity -= Product_Quantity;
            DataProvider.Ins.Data.SaveChanges();
            Load_Orders();
        }

        /// <summary>
        /// Marks the table's unpaid games and products paid now, with Type_Paid as the shift
        /// check-out reads it (null cash, otherwise transfer).
        /// </summary>
        public void Pay_Table(byte? Type_Paid)
        {
            DateTime Paid_Date = DateTime.Now;
            foreach (Game_Orders Game in DataProvider.Ins.Data.Game_Orders.Where(c => c.Id_Table == Id_Table && c.Paid_Date == null).ToList())
            {
                Game.Paid_Date = Paid_Date;
                Game.Type_Paid = Type_Paid;
            }
            foreach (Ouput_Orders Ouput in DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Id_Table == Id_Table && c.Paid_Date == null).ToList())
            {
                Ouput.Paid_Date = Paid_Date;
                Ouput.Type_Paid = Type_Paid;
            }
            DataProvider.Ins.Data.SaveChanges();
            Load_Orders();
        }

        /// <summary>
        /// Shows the table's unpaid product money on its home tile, and the tile as free once
        /// nothing is left unpaid.
        /// </summary>
        private void Refresh_Tile()
        {
            Cus_Table_Home Table_Item = Home_Page.List_Table_Item.Where(c => c.Id == Id_Table).SingleOrDefault();
            Table_Item.Table_Product_Money = List_Orders.Where(c => c.Is_Product).Sum(c => c.Total_Price).Value;
            Table_Item.Text_Foreground_Money = Table_Item.Table_Product_Money != 0 ? Home_Page.Started_Foreground : Home_Page.Default_Foreground;
            Table_Item.Cart_Foreground = Table_Item.Table_Product_Money != 0 ? Home_Page.Started_Cart_Foreground : Home_Page.Default_Cart_Foreground;
            if (List_Orders.Count == 0)
            {
                Table_Item.Table_Timer = "00:00";
                Table_Item.Table_Game_Money = 0;
                Table_Item.Text_Foreground = Home_Page.Default_Foreground;
            }
        }
    }
}
