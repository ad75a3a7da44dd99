/*
 * Backs a window for recording stock received from suppliers and listing those receipts by date.
 * Bound properties raise change notifications, and each command is a RelayCommand built in the
 * constructor over the shared fields and `DataProvider.Ins.Data`. Typing a supplier or product
 * name runs a search that fills a suggestion list and shows its panel. Picking a suggestion copies
 * its name back and hides the panel. Adding an order reads the current staff member, saves a new
 * `Input_Orders` row, raises the product's stock and clears the form, while the date commands
 * reload the order list.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels.ProductChildViewModels
{
    /// <summary>
    /// Holds the form fields, suggestion lists and date filter that the commands below read and
    /// write.
    /// </summary>
    class AddInputOrderViewModels : BaseViewModels
    {
        #region Variable
        private string _Product_Name;
        public string Product_Name { get { return _Product_Name; } set { _Product_Name = value; OnPropertyChanged("Product_Name"); } }

        private string _Suppier_Name;
        public string Suppier_Name { get { return _Suppier_Name; } set { _Suppier_Name = value; OnPropertyChanged("Suppier_Name"); } }

        private string _Unit_Product;
        public string Unit_Product { get { return _Unit_Product; } set { _Unit_Product = value; OnPropertyChanged("Unit_Product"); } }

        /// <summary>
        /// Amounts are whole numbers, and `Auto_Caculate_Total` multiplies them into `Price_Order`.
        /// </summary>
        private int _Price_Unit;
        public int Price_Unit { get { return _Price_Unit; } set { _Price_Unit = value; OnPropertyChanged("Price_Unit"); } }


        private int _Product_Quantity;
        public int Product_Quantity { get { return _Product_Quantity; } set { _Product_Quantity = value; OnPropertyChanged("Product_Quantity"); } }

        private int _Price_Order;
        public int Price_Order { get { return _Price_Order; } set { _Price_Order = value; OnPropertyChanged("Price_Order"); } }


        private Visibility _Show_Result_Panel;
        public Visibility Show_Result_Panel { get { return _Show_Result_Panel; } set { _Show_Result_Panel = value; OnPropertyChanged("Show_Result_Panel"); } }


        private Visibility _Show_Result_Suppliers;
        public Visibility Show_Result_Suppliers { get { return _Show_Result_Suppliers; } set { _Show_Result_Suppliers = value; OnPropertyChanged("Show_Result_Suppliers"); } }

        private Visibility _Show_Result_Products;
        public Visibility Show_Result_Products { get { return _Show_Result_Products; } set { _Show_Result_Products = value; OnPropertyChanged("Show_Result_Products"); } }


        /// <summary>
        /// Filled once by `WindowLoaded` with every `Unit_Product` row.
        /// </summary>
        private ObservableCollection<Unit_Product> _List_Unit;
        public ObservableCollection<Unit_Product> List_Unit { get { return _List_Unit; } set { _List_Unit = value; OnPropertyChanged("List_Unit"); } }


        private ObservableCollection<Supplier> _List_Supplier;
        public ObservableCollection<Supplier> List_Supplier { get { return _List_Supplier; } set { _List_Supplier = value; OnPropertyChanged("List_Supplier"); } }


        /// <summary>
        /// Rebuilt by `WindowLoaded` and `Input_Order_Filter`, and appended to by
        /// `Add_Order_Command` after each save.
        /// </summary>
        private ObservableCollection<Input_Orders> _List_Input_Orders;
        public ObservableCollection<Input_Orders> List_Input_Orders { get { return _List_Input_Orders; } set { _List_Input_Orders = value; OnPropertyChanged("List_Input_Orders"); } }


        private ObservableCollection<Product_Categorys> _List_Product;
        public ObservableCollection<Product_Categorys> List_Product { get { return _List_Product; } set { _List_Product = value; OnPropertyChanged("List_Product"); } }


        private Supplier _Selected_Supplier_Item;
        /// <summary>
        /// Choosing a supplier writes its name into `Suppier_Name` and hides the suggestions. A
        /// null value leaves the typed name as it was, so the form reset can clear the selection
        /// without touching the text.
        /// </summary>
        public Supplier Selected_Supplier_Item { get { return _Selected_Supplier_Item; }
            set
            {
                _Selected_Supplier_Item = value;
                OnPropertyChanged("Selected_Supplier_Item");
                if (Selected_Supplier_Item != null)
                {
                    Suppier_Name = Selected_Supplier_Item.Supplier_Name;
                    Show_Result_Suppliers = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Starts with the current time of day, and `Input_Order_Filter` moves the start to
        /// midnight and the end to 23:59:59 before querying.
        /// </summary>
        private DateTime _Start_Filter_Date = DateTime.Now;
        public DateTime Start_Filter_Date { get { return _Start_Filter_Date; } set { _Start_Filter_Date = value; OnPropertyChanged("Start_Filter_Date"); } }

        private DateTime _End_Filter_Date = DateTime.Now;
        public DateTime End_Filter_Date { get { return _End_Filter_Date; } set { _End_Filter_Date = value; OnPropertyChanged("End_Filter_Date"); } }

        private Product_Categorys _Selected_Product_Item;
        /// <summary>
        /// Works like the supplier selection but copies only the Vn name, even when the search
        /// matched on the Kr name.
        /// </summary>
        public Product_Categorys Selected_Product_Item
        {
            get { return _Selected_Product_Item; }
            set
            {
                _Selected_Product_Item = value;
                OnPropertyChanged("Selected_Product_Item");
                if (Selected_Product_Item != null)
                {
                    Product_Name = Selected_Product_Item.Vn_Product_Name;
                    Show_Result_Products = Visibility.Hidden;
                }
            }
        }
        #endregion

        #region Command
        public ICommand WindowLoaded { get; set; }

        public ICommand Auto_Search_Supplier { get; set; }

        public ICommand Auto_Search_Product { get; set; }

        public ICommand Click_Selected_Supplier { get; set; }

        public ICommand Input_Order_Filter { get; set; }

        public ICommand Add_Order_Command { get; set; }

        public ICommand Auto_Caculate_Total { get; set; }
        #endregion
        #region ContructorSupport
        public AddInputOrderViewModels()
        {
            // On load, clears the selections, loads the units and shows only orders created today.
            WindowLoaded = new RelayCommand<Window>((p) => { return true; }, (p) =>
            {
                #region do
                Selected_Supplier_Item = null;
                Selected_Product_Item = null;
                Selected_Product_Item = null;
                List_Unit = new ObservableCollection<Unit_Product>(DataProvider.Ins.Data.Unit_Product);
                // The end of the day is built first, then the same variable is rebuilt as
                // midnight. At 14:30 the range becomes 00:00:00 to 23:59:59 of the current day.
                DateTime Start_DateTime;
                Start_DateTime = DateTime.Now;
                Start_DateTime = Start_DateTime.Date;
                Start_DateTime = Start_DateTime.AddHours(23);
                Start_DateTime = Start_DateTime.AddMinutes(59);
                DateTime End_DateTime = Start_DateTime.AddSeconds(59);
                Start_DateTime = DateTime.Now;
                Start_DateTime = Start_DateTime.Date;
                Start_DateTime = Start_DateTime.AddHours(0);
                Start_DateTime = Start_DateTime.AddMinutes(0);
                Start_DateTime = Start_DateTime.AddSeconds(0);

                List_Input_Orders = new ObservableCollection<Input_Orders>(DataProvider.Ins.Data.Input_Orders.Where(c =>
                c.Created_Date >= Start_DateTime && c.Created_Date <= End_DateTime));
                #endregion
            });

            // Normalises the bound dates and writes them back, so the pickers show the exact range
            // that is queried. A start of 10:15 becomes 00:00:00 and the end day becomes 23:59:59.
            // A start after the end gives an empty list.
            Input_Order_Filter = new RelayCommand<TextBlock>((p) => { return true; }, (p) =>
            {
                #region do
                DateTime dt;
                dt = Start_Filter_Date;
                dt = dt.Date;
                dt = dt.AddHours(0);
                dt = dt.AddMinutes(0);
                Start_Filter_Date = dt.AddSeconds(0);
                dt = End_Filter_Date;
                dt = dt.Date;
                dt = dt.AddHours(23);
                dt = dt.AddMinutes(59);
                End_Filter_Date = dt.AddSeconds(59);
                List_Input_Orders = new ObservableCollection<Input_Orders>(DataProvider.Ins.Data.Input_Orders.Where(c =>
                c.Created_Date >= Start_Filter_Date && c.Created_Date <= End_Filter_Date));
                #endregion
            });

            // Example: a unit price of 5000 and a quantity of 3 give a `Price_Order` of 15000.
            // Until this runs, `Price_Order` stays 0 and adding is blocked.
            Auto_Caculate_Total = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                #region do
                Price_Order = Price_Unit * Product_Quantity;
                #endregion
            });

            // The CanExecute check has a side effect: an empty name hides the suggestion panel
            // each time WPF re-evaluates the command.
            Auto_Search_Supplier = new RelayCommand<object>((p) =>
            {
                if (string.IsNullOrEmpty(Suppier_Name))
                {
                    Show_Result_Suppliers = Visibility.Hidden;
                    return false;
                }
                return true;
            }, (p) =>
            {
                #region do
                Show_Result_Suppliers = Visibility.Visible;
                // Substring match on the supplier name. The whole list is replaced, so earlier
                // suggestions are discarded.
                List_Supplier = new ObservableCollection<Supplier>(DataProvider.Ins.Data.Suppliers.Where(c => c.Supplier_Name.Contains(Suppier_Name)));
                #endregion
            });

            Auto_Search_Product = new RelayCommand<object>((p) =>
            {
                if (string.IsNullOrEmpty(Product_Name))
                {
                    Show_Result_Products = Visibility.Hidden;
                    return false;
                }
                return true;
            }, (p) =>
            {
                #region do
                Show_Result_Products = Visibility.Visible;
                // A product matches when either its Kr or its Vn name contains the typed text.
                List_Product = new ObservableCollection<Product_Categorys>(DataProvider.Ins.Data.Product_Categorys.Where(c => c.Kr_Product_Name.Contains(Product_Name) || c.Vn_Product_Name.Contains(Product_Name)));
                #endregion
            });

            // Adding needs all three text fields filled and a positive quantity, unit price and
            // total.
            Add_Order_Command = new RelayCommand<object>((p) =>
            {
                if (string.IsNullOrEmpty(Suppier_Name) || string.IsNullOrEmpty(Product_Name) || string.IsNullOrEmpty(Unit_Product))
                    return false;
                if (Product_Quantity <= 0 || Price_Unit <= 0 || Price_Order <= 0)
                    return false;
                return true;

            }, (p) =>
            {
                #region do
                // A LoginWindow is created only to read its view model, then closed at once. The
                // staff name and id come from the `Id_Sale` pair when `Id_Sale` is set, otherwise
                // from the login pair.
                LoginWindow login = new LoginWindow();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                login.Close();
                string Staff_Name = login_VM.Id_Sale != null ? login_VM.Name_Sale : login_VM.Name_Login;
                int? Staff_Id = login_VM.Id_Sale != null ? login_VM.Id_Sale : login_VM.Id_Login;
                // The name must equal a product's Kr or Vn name exactly. `SingleOrDefault` throws
                // if more than one product matches. For suppliers, `FirstOrDefault` takes the
                // first match. With no match the id stays null, but the typed name is still saved.
                var Item_Product = DataProvider.Ins.Data.Product_Categorys.Where(c => c.Kr_Product_Name.Equals(Product_Name) || c.Vn_Product_Name.Equals(Product_Name)).SingleOrDefault();
                var Item_Supplier = DataProvider.Ins.Data.Suppliers.Where(c => c.Supplier_Name.Equals(Suppier_Name)).FirstOrDefault();

                // Every new order starts as unpaid (`Paid_Or_No = 0`) and is stamped with the
                // current time.
                Input_Orders Input_Order = new Input_Orders
                {
                    Id_Product = Item_Product?.Id,
                    Product_Name = Product_Name,
                    Price_Unit = Price_Unit,
                    Product_Quantity = Product_Quantity,
                    Price_Order = Price_Order,
                    Id_Supplier = Item_Supplier?.Id,
                    Suppier_Name = Suppier_Name,
                    Id_Staff = Staff_Id,
                    Staff_Name = Staff_Name,
                    Paid_Or_No = 0,
                    Created_Date = DateTime.Now,
                    Unit_Product = Unit_Product
                };
                // Stock rises only for a matched product. If its `Quantity` is null, the lifted
                // addition leaves it null.
                if (Item_Product?.Id != null)
                    Item_Product.Quantity = Item_Product?.Quantity + Product_Quantity;
               
                DataProvider.Ins.Data.Input_Orders.Add(Input_Order);
                // One `SaveChanges` call writes both the new order and the changed product
                // quantity.
                DataProvider.Ins.Data.SaveChanges();
                // The new order is appended to the visible list without checking it against the
                // current date filter.
                List_Input_Orders.Add(Input_Order);
                // The text fields are cleared before the selections are nulled. The selection
                // setters ignore null, so the names stay empty.
                Product_Name = null;
                Price_Unit = 0;
                Price_Order = 0;
                Product_Quantity = 0;
                Suppier_Name = null;
                Unit_Product = null;
                Selected_Product_Item = null;
                Selected_Supplier_Item = null;

                #endregion
            });
        }
        #endregion
    }
}
