/*
 * Returns part of a sold order line, by a step stored in a button's Tag or by a typed quantity.
 * Both paths load the line whose Id equals Id_Ouput_Orders and refuse to go below zero. They then
 * reprice the line as new quantity times unit price, store the signed change in Active, move the
 * units back into product stock, save and close the window. WindowLoaded must run first, because
 * both paths close the window it captures.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels
{
    class MinusQuantityViewModels : BaseViewModels
    {
        private int? _Cus_Product_Quantity;

        public int Id_Ouput_Orders { get; set; }
        public int? Cus_Product_Quantity { 
            get 
            { 
                return _Cus_Product_Quantity; 
            } 
            set 
            { 
                _Cus_Product_Quantity = value; 
                OnPropertyChanged("Cus_Product_Quantity"); 
            } 
        }
        public ListView ListView_Ouput_Orders { get; set; }

        public ICommand Minus_Product_Quantity_Button { get; set; }
        public ICommand Minus_Product_Quantity_Ok { get; set; }
        public ICommand WindowLoaded { get; set; }

        public ObservableCollection<Cus_Ouput_Orders> List_Output_Orders { get; set; }

        private Window Minus_Quantity_Window { get; set; }
        public MinusQuantityViewModels()
        {
            WindowLoaded = new RelayCommand<Object>((p) =>
            {
                if (p == null) return false;
                return true;
            }, (p) =>
            {
                // Both action paths call Close on this reference, so it must be set before either
                // runs.
                Minus_Quantity_Window = p as Window;
            });
            Minus_Product_Quantity_Button = new RelayCommand<Object>((p) =>
            {
                // Only a negative Tag enables the button; zero, a positive Tag or an unset
                // Id_Ouput_Orders keeps it disabled.
                if (Convert.ToInt32((p as Button).Tag.ToString()) >= 0) return false;
                if (Id_Ouput_Orders == 0) return false;
                return true;
            }, (p) =>
            {
                int numberClick = Convert.ToInt32((p as Button).Tag.ToString());
                var Ouput_Order_Item = DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Id == Id_Ouput_Orders).SingleOrDefault();
                if (Ouput_Order_Item != null)
                {
                    // For example, a quantity of 3 and a Tag of -2 give 1, which is accepted.
                    int? num = Ouput_Order_Item.Product_Quantity + numberClick;
                    // A null Product_Quantity makes num null, the comparison false, and the update
                    // goes ahead.
                    if (num < 0)
                    {
                        MessageBox.Show("Số lượng trả lớn hơn số lượng đang bán !");
                        return;
                    }
                    var Product = DataProvider.Ins.Data.Product_Categorys.Where(c => c.Id == Ouput_Order_Item.Id_Product).SingleOrDefault();
                    if (Product != null)
                    {
                        // Continuing the example, the price becomes 1 times Price_Unit, and stock
                        // rises by 2 because subtracting -2 adds it back.
                        Ouput_Order_Item.Product_Price = (Ouput_Order_Item.Product_Quantity + numberClick) * Ouput_Order_Item.Price_Unit;
                        Ouput_Order_Item.Product_Quantity += numberClick;
                        // Active keeps the signed step, so here it is negative.
                        Ouput_Order_Item.Active = numberClick;
                        Product.Quantity -= numberClick;
                    }
                    DataProvider.Ins.Data.SaveChanges();
                    Minus_Quantity_Window.Close();
                }
            });
            Minus_Product_Quantity_Ok = new RelayCommand<Object>((p) =>
            {
                // An empty box (null) keeps the command disabled, like zero or less.
                if (Cus_Product_Quantity == null || Cus_Product_Quantity <= 0) return false;
                return true;
            }, (p) =>
            {
                var Ouput_Order_Item = DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Id == Id_Ouput_Orders).SingleOrDefault();
                if (Ouput_Order_Item != null)
                {
                    // For example, 5 on the line minus 2 typed leaves 3; typing 6 would give -1
                    // and be rejected.
                    int? num = Ouput_Order_Item.Product_Quantity - Cus_Product_Quantity;
                    if (num < 0)
                    {
                        MessageBox.Show("Số lượng trả lớn hơn số lượng đang bán !");
                        return;
                    }
                    var Product = DataProvider.Ins.Data.Product_Categorys.Where(c => c.Id == Ouput_Order_Item.Id_Product).SingleOrDefault();
                    if (Product != null)
                    {
                        Ouput_Order_Item.Product_Price = (Ouput_Order_Item.Product_Quantity - Cus_Product_Quantity) * Ouput_Order_Item.Price_Unit;
                        Ouput_Order_Item.Product_Quantity -= Cus_Product_Quantity;
                        // The typed amount is positive, so it is negated to match the negative
                        // step the button path stores.
                        Ouput_Order_Item.Active = -Cus_Product_Quantity;
                        // Returned units go back into stock.
                        Product.Quantity += Cus_Product_Quantity;
                    }
                    DataProvider.Ins.Data.SaveChanges();

                    Minus_Quantity_Window.Close();
                }

            });
        }
    }
}
