/*
 * Builds the check-out history list: WindowLoaded replaces the collection with one row per
 * CheckOut_Historys entry, numbered from 1 in the order the data source returns them.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// View model of EmployerUC: the shift check-out history, one numbered row per CheckOut_Historys
    /// entry.
    /// </summary>
    class EmployerViewModels : BaseViewModels
    {
        private ObservableCollection<Cus_Checkout_Historys> _List_Checkout_Historys;

        public ObservableCollection<Cus_Checkout_Historys> List_Checkout_Historys
        {
            get { return _List_Checkout_Historys; }
            set { _List_Checkout_Historys = value; OnPropertyChanged("List_Checkout_Historys"); }
        }

        public ICommand WindowLoaded { get; set; }

        public EmployerViewModels()
        {
            // Always executable, and the parameter is ignored.
            WindowLoaded = new RelayCommand<Object>((p) => { return true; }, (p) =>
            {
                // A new collection on each run, so loading again does not duplicate rows.
                List_Checkout_Historys = new ObservableCollection<Cus_Checkout_Historys>();
                // Stt counts from 1: the first entry gets 1, the third gets 3.
                int Count = 0;
                foreach (CheckOut_Historys Item in DataProvider.Ins.Data.CheckOut_Historys)
                {
                    Count++;
                    List_Checkout_Historys.Add(new Cus_Checkout_Historys() { Stt = Count, CheckOut = Item });
                }
            });
        }
    }
}
