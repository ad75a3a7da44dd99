/*
 * Lets the user find a customer by name or phone and attach that customer to the orders selected
 * in another window's list. Auto_Search_Customer rebuilds List_Customers from the text box it
 * receives. Add_Customer_Command then walks the selected rows of List_Game_Orders and writes the
 * customer id into each game or product order. It saves, closes this window and opens a detail
 * window fed with the same list. List_Game_Orders is public and is not assigned here, so whoever
 * opens the window must set it first.
 */
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.UserControlBilliards;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.ViewModels
{
    class SearchCustomerViewModels : BaseViewModels
    {
        /// <summary>
        /// The add command reads the selected items of this list, so it must be assigned before
        /// that command runs.
        /// </summary>
        public ListView  List_Game_Orders ;
        public ListView List_Ouput_Orders;

        private Customer _Selected_Customer_Item;

        private ObservableCollection<Customer> _List_Customers = new ObservableCollection<Customer>();


        public System.Windows.Input.ICommand Auto_Search_Customer { get; set; }
        public Customer Selected_Customer_Item
        {
            get
            {
                return _Selected_Customer_Item;
            }

            set
            {
                _Selected_Customer_Item = value;
                OnPropertyChanged("Selected_Customer_Item");
            }
        }

        public System.Windows.Input.ICommand Add_Customer_Command { get; set; }

        public ObservableCollection<Customer> List_Customers
        {
            get
            {
                return _List_Customers;
            }

            set
            {
                _List_Customers = value;
                OnPropertyChanged("List_Customers");
            }
        }

        public SearchCustomerViewModels()
        {

            // The parameter must be the search TextBox, and a null parameter disables the command.
            // The key is matched as a substring of Real_Name or Number_Phone, so "09" finds every
            // phone number containing 09. An empty box clears the list rather than listing every
            // customer.
            Auto_Search_Customer = new RelayCommand<object>((p) => { if (p == null) { return false; } return true; }, (p) => {
                string Search_Key = (p as TextBox).Text;
                if(string.IsNullOrEmpty(Search_Key) == false)
                {
                    List_Customers = new ObservableCollection<Customer>(DataProvider.Ins.Data.Customers.Where(c => c.Real_Name.Contains(Search_Key) || c.Number_Phone.Contains(Search_Key)));
                }
                else
                {
                    List_Customers = new ObservableCollection<Customer>();
                }
                 

            });

            // Enabled only while a customer is selected in the result list.
            Add_Customer_Command = new RelayCommand<object>((p) => { if (Selected_Customer_Item == null) { return false; } return true; },(p) => { 
              
                foreach(Game_And_Product_Orders k in List_Game_Orders.SelectedItems)
                {
                    // Game orders store the customer id as a string, while product orders take the
                    // id value itself.
                    if(!k.Is_Product)
                    {
                        k.Game_Order_Item.Id_Customer = Selected_Customer_Item.Id.ToString();

                    }
                    else
                    {
                        k.Output_Order_Item.Id_Customer = Selected_Customer_Item.Id;
                    }
                }
                // One save covers every row changed in the loop.
                DataProvider.Ins.Data.SaveChanges();
                (p as Window).Close();
                // The current window closes first. The detail window is then loaded with the same
                // ListView and shown modally, so the command waits here until that window is
                // closed.
                DetailTableNewVersion detail = new DetailTableNewVersion();
                (detail.DataContext as DetailTableNewVersionViewModel).WindowLoaded.Execute(List_Game_Orders);
                detail.ShowDialog();
             
            });

        }
    }
}
