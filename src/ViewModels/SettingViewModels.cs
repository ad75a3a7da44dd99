/*
 * Drives the settings screen's content area. Each command builds a new settings control and
 * assigns it to Current_View, whose setter raises a change notification so the bound view shows
 * it. WindowLoaded and Open_Type_Table both show the table-type control, which makes it the first
 * page. Every command can always run and ignores its parameter. Open_Up_Or_Down_Price is the only
 * command that catches errors while building its control, reporting them in a message box.
 */
using System;
using System.Windows;

namespace Billiards_Manage_Software.ViewModels
{
    class SettingViewModels : BaseViewModels
    {
        private FrameworkElement _Current_View;

        /// <summary>
        /// A new control is built on every command, so switching back to a page shows a new
        /// instance rather than the one left earlier.
        /// </summary>
        public FrameworkElement Current_View
        {
            get
            {
                return _Current_View;
            }

            set
            {
                _Current_View = value;
                OnPropertyChanged("Current_View");
            }
        }

        /// <summary>
        /// These commands are bound from the view, and each replaces Current_View with one page.
        /// </summary>
        public System.Windows.Input.ICommand WindowLoaded { get; set; }
        public System.Windows.Input.ICommand Open_Type_Table { get; set; }
        public System.Windows.Input.ICommand Open_Add_Table { get; set; }
        public System.Windows.Input.ICommand Open_Add_Fixed_Cost_Table { get; set; }
        public System.Windows.Input.ICommand Open_Add_Role { get; set; }
        public System.Windows.Input.ICommand Open_Setting_Com { get; set; }
        public System.Windows.Input.ICommand Open_Setting_Discount { get; set; }
        public System.Windows.Input.ICommand Open_Up_Or_Down_Price { get; set; }

        public SettingViewModels()
        {
            // Sets the page shown when the window opens. It does the same work as Open_Type_Table.
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                UserControlBilliards.SettingChilds.TypeTableUC s = new UserControlBilliards.SettingChilds.TypeTableUC();
                Current_View = s;
     
            });

            Open_Type_Table = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                UserControlBilliards.SettingChilds.TypeTableUC s = new UserControlBilliards.SettingChilds.TypeTableUC();
                Current_View = s;
              
            });

            Open_Setting_Com = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                UserControlBilliards.SettingChilds.AddCom s = new UserControlBilliards.SettingChilds.AddCom();
                Current_View = s;
               
            });


            Open_Setting_Discount = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                UserControlBilliards.SettingChilds.AddEventUC s = new UserControlBilliards.SettingChilds.AddEventUC();
                Current_View = s;
            });

            Open_Add_Table = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                UserControlBilliards.SettingChilds.AddTableUC s = new UserControlBilliards.SettingChilds.AddTableUC();
                Current_View = s;
             
            });

            Open_Add_Fixed_Cost_Table = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                UserControlBilliards.SettingChilds.AddFixedCostUC s = new UserControlBilliards.SettingChilds.AddFixedCostUC();
                Current_View = s;
             
            });

            Open_Add_Role = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                UserControlBilliards.SettingChilds.AddRoleUC s = new UserControlBilliards.SettingChilds.AddRoleUC();
                Current_View = s;
             
            });

            Open_Up_Or_Down_Price = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                // If constructing the price control throws, the message is shown and the
                // assignment is skipped. Current_View then keeps the page it had before.
                try
                {
                   
                    UserControlBilliards.SettingChilds.AddUpDownUC s = new UserControlBilliards.SettingChilds.AddUpDownUC();
                    Current_View = s;
                 
                }

                catch(Exception e)
                {
                    MessageBox.Show(e.Message);
                }
             
            });
        }

    }
}
