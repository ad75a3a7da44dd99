/*
 * Lists the game orders and the product orders whose Created_Date falls in a chosen range of days,
 * each wrapped in a display row with a running number and names looked up by Id. WindowLoaded sets
 * both dates to today and runs Filter_Order_Command, which rebuilds both lists from scratch each
 * time. For each game it also sums the prices of the product orders tied to it through Id_Game.
 * For each product order it shows a paid or unpaid text in Vietnamese or Korean.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// Backs the order screen: the game orders and product orders created between two dates,
    /// with the customer and staff names and the totals of each row.
    /// </summary>
    class OrderViewModels : BaseViewModels
    {
        private DateTime _Start_Filter_Date = DateTime.Now;
        private DateTime _End_Filter_Date = DateTime.Now;
        private ObservableCollection<Cus_Game_Orders> _List_Game_Orders;
        private ObservableCollection<Cus_Ouput_Orders> _List_Ouput_Orders;

        public DateTime Start_Filter_Date { get { return _Start_Filter_Date; } set { _Start_Filter_Date = value; OnPropertyChanged("Start_Filter_Date"); } }
        public DateTime End_Filter_Date { get { return _End_Filter_Date; } set { _End_Filter_Date = value; OnPropertyChanged("End_Filter_Date"); } }
        public ObservableCollection<Cus_Game_Orders> List_Game_Orders { get { return _List_Game_Orders; } set { _List_Game_Orders = value; OnPropertyChanged("List_Game_Orders"); } }
        public ObservableCollection<Cus_Ouput_Orders> List_Ouput_Orders { get { return _List_Ouput_Orders; } set { _List_Ouput_Orders = value; OnPropertyChanged("List_Ouput_Orders"); } }

        public ICommand WindowLoaded { get; set; }
        public ICommand Filter_Order_Command { get; set; }

        public OrderViewModels()
        {
            #region Command
            WindowLoaded = new RelayCommand<Object>((p) =>
            {
                return true;
            }, (p) =>
            {
                Start_Filter_Date = DateTime.Now;
                End_Filter_Date = DateTime.Now;
                // The filter command is read when the window loads, after the constructor has set
                // it, so it can be called here even though it is assigned below.
                Filter_Order_Command.Execute(null);
            });
            // Both picked dates are snapped to whole days: 3 to 5 means 3 at 00:00:00 through 5 at
            // 23:59:59, on the orders' Created_Date.
            Filter_Order_Command = new RelayCommand<Object>((p) =>
            {
                return true;
            }, (p) =>
            {
                DateTime Start_Date = Start_Filter_Date.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
                // A start date after the end date gives an empty range and so empty lists.
                DateTime End_Date = End_Filter_Date.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

                List_Game_Orders = new ObservableCollection<Cus_Game_Orders>();
                var _List_Game = new ObservableCollection<Game_Orders>(DataProvider.Ins.Data.Game_Orders.Where(c => c.Created_Date >= Start_Date && c.Created_Date <= End_Date));
                // Count numbers the rows 1, 2, 3 in query order for the Stt column and restarts at
                // 0 for the second list.
                int Count = 0;
                foreach (Game_Orders item in _List_Game)
                {
                    Count++;
                    // Game_Orders.Id_Customer holds the customer's Id as text; null gives 0, which
                    // matches no customer.
                    int Id_Customer = Convert.ToInt32(item.Id_Customer);
                    // The products sold to this game; with none the total stays null.
                    var Product_Prices = DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Id_Game == item.Id).Select(c => c.Product_Price).ToList();
                    // Each row runs separate queries for the customer, the staff member and the
                    // products; a name stays null when no match is found.
                    List_Game_Orders.Add(new Cus_Game_Orders()
                    {
                        Stt = Count,
                        Game_Order = item,
                        Customer_Name = DataProvider.Ins.Data.Customers.Where(c => c.Id == Id_Customer).FirstOrDefault()?.Real_Name,
                        Staff_Name = DataProvider.Ins.Data.Users.Where(c => c.Id == item.Id_Staff).FirstOrDefault()?.Real_Name,
                        Total_Price_Product = Product_Prices.Count > 0 ? Product_Prices.Sum() : null
                    });
                }

                List_Ouput_Orders = new ObservableCollection<Cus_Ouput_Orders>();
                // Product orders are filtered by their own Created_Date, not by that of the game
                // they belong to.
                var _List_Ouput = new ObservableCollection<Ouput_Orders>(DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Created_Date >= Start_Date && c.Created_Date <= End_Date));
                Count = 0;
                foreach (Ouput_Orders item in _List_Ouput)
                {
                    Count++;
                    // Status shows Vietnamese text only when the current culture is exactly vi-VN,
                    // and Korean for every other culture; a null Paid_Date means unpaid.
                    List_Ouput_Orders.Add(new Cus_Ouput_Orders()
                    {
                        Stt = Count,
                        Output_Order = item,
                        Customer_Name = DataProvider.Ins.Data.Customers.Where(c => c.Id == item.Id_Customer).FirstOrDefault()?.Real_Name,
                        Status = CultureInfo.CurrentCulture.ToString() == "vi-VN" ? (item.Paid_Date == null ? "Chưa thanh toán" : "Đã thanh toán") : (item.Paid_Date == null ? "미결제" : "결제 완료")
                    });
                }
            });
            #endregion
        }
    }
}
