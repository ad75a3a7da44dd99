using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// Backs the stock check screen: for each product the quantity received and sold between two
    /// dates, and how far the stock held is off from received minus sold.
    /// </summary>
    class CheckListOrdersViewModels : BaseViewModels
    {
        private DateTime _Start_Filter_Date = DateTime.Now;
        private DateTime _End_Filter_Date = DateTime.Now;
        private ObservableCollection<Cus_Check_List_Orders> _List_Check_List_Orders;

        public DateTime Start_Filter_Date { get { return _Start_Filter_Date; } set { _Start_Filter_Date = value; OnPropertyChanged("Start_Filter_Date"); } }
        public DateTime End_Filter_Date { get { return _End_Filter_Date; } set { _End_Filter_Date = value; OnPropertyChanged("End_Filter_Date"); } }
        public ObservableCollection<Cus_Check_List_Orders> List_Check_List_Orders { get { return _List_Check_List_Orders; } set { _List_Check_List_Orders = value; OnPropertyChanged("List_Check_List_Orders"); } }

        public ICommand WindowLoaded { get; set; }
        public ICommand Filter_Check_List_Command { get; set; }

        public CheckListOrdersViewModels()
        {
            #region Command
            WindowLoaded = new RelayCommand<Object>((p) =>
            {
                return true;
            }, (p) =>
            {
                Start_Filter_Date = DateTime.Now;
                End_Filter_Date = DateTime.Now;
                Filter_Check_List_Command.Execute(null);
            });
            // Received (Input_Orders) and sold (Ouput_Orders) are summed on Created_Date, with the
            // dates snapped to whole days. Error_Quantity = received - sold - stock held: 10 in,
            // 3 sold and 6 in stock gives 1 unit missing; 0 when the stock matches.
            Filter_Check_List_Command = new RelayCommand<Object>((p) =>
            {
                return true;
            }, (p) =>
            {
                DateTime Start_Date = Start_Filter_Date.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
                DateTime End_Date = End_Filter_Date.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

                List_Check_List_Orders = new ObservableCollection<Cus_Check_List_Orders>();
                var _List_Product = new ObservableCollection<Product_Categorys>(DataProvider.Ins.Data.Product_Categorys);
                foreach (Product_Categorys item in _List_Product)
                {
                    var tmp = new Cus_Check_List_Orders();
                    tmp.Product_Categorys = item;
                    tmp.Sum_Input = DataProvider.Ins.Data.Input_Orders.Where(c => c.Id_Product == item.Id && c.Created_Date >= Start_Date && c.Created_Date <= End_Date).Select(c => c.Product_Quantity).ToList().Sum() ?? 0;
                    tmp.Sum_Ouput = DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Id_Product == item.Id && c.Created_Date >= Start_Date && c.Created_Date <= End_Date).Select(c => c.Product_Quantity).ToList().Sum() ?? 0;
                    tmp.Error_Quantity = tmp.Sum_Input - tmp.Sum_Ouput - (item.Quantity ?? 0);
                    List_Check_List_Orders.Add(tmp);
                }
            });
            #endregion
        }
    }
}
