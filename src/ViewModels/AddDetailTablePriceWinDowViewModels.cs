/*
 * Backs a window that lists and edits the time-of-day price bands of one table, kept in the shared
 * DataProvider context. Id_Table has to be set before WindowLoaded runs, because that command
 * builds the title from it and loads only that table's rows. Selecting a row copies its times and
 * price into the edit fields. Add builds a new row from those fields, Edit writes them onto the
 * row with the selected Id, and Delete removes that row. Each command saves at once and shows any
 * exception text in a message box.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels
{
    class AddDetailTablePriceWinDowViewModels : BaseViewModels
    {
        #region Properties
        private int _Id_Table;
        private int _Price;
        private DateTime _Start_Time;
        private DateTime _End_Time;
        private Table_Detail_Prices _Selected_Table_Price_Item;
        private string _Add_Detail_Table_Price;
        private ObservableCollection<Table_Detail_Prices> _List_Detail_Table_Price;
        public string Add_Detail_Table_Price
        {
            get => _Add_Detail_Table_Price; set
            {
                _Add_Detail_Table_Price = value;
                OnPropertyChanged();
            }
        }
        public Table_Detail_Prices Selected_Table_Price_Item
        {
            get => _Selected_Table_Price_Item; set
            {
                _Selected_Table_Price_Item = value;
                OnPropertyChanged("Selected_Table_Price_Item");
                // Only the time of day is taken from the stored values and placed on today's date,
                // so a band stored as 18:30 on any date shows as 18:30 today. The price is copied
                // as is.
                if (Selected_Table_Price_Item != null)
                {
                    Start_Time = DateTime.Now.Date + Selected_Table_Price_Item.Start_Time.TimeOfDay;
                    End_Time = DateTime.Now.Date + Selected_Table_Price_Item.End_Time.TimeOfDay;
                    Price = Selected_Table_Price_Item.Price;
                }
            }
        }
        /// <summary>
        /// Nothing in this class assigns it, so the code opening the window must set it before
        /// WindowLoaded fires.
        /// </summary>
        public int Id_Table { get => _Id_Table; set { _Id_Table = value; OnPropertyChanged(); } }
        public int Price { get => _Price; set { _Price = value; OnPropertyChanged(); } }
        public DateTime Start_Time { get => _Start_Time; set { _Start_Time = value; OnPropertyChanged(); } }
        public DateTime End_Time { get => _End_Time; set { _End_Time = value; OnPropertyChanged(); } }
        public ObservableCollection<Table_Detail_Prices> List_Detail_Table_Price { get => _List_Detail_Table_Price; set { _List_Detail_Table_Price = value; OnPropertyChanged(); } }
        #endregion
        #region Commands
        public ICommand Add_Table_Price { get; set; }
        public ICommand Edit_Table_Price { get; set; }
        public ICommand Delete_Table_Price { get; set; }
        public ICommand WindowLoaded { get; set; }
        #endregion
        private System.Globalization.CultureInfo Current_Culture = System.Globalization.CultureInfo.CurrentCulture;

        public AddDetailTablePriceWinDowViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                // The title is the localized resource text, a space and the table id; for table 3
                // it ends in " 3". FindResource throws if the key is missing.
                Add_Detail_Table_Price = Application.Current.FindResource("Setting_Table_Detail_Price_Title").ToString() + " " + Id_Table.ToString();
                DateTime localDate = DateTime.Now;
                // Midnight today, for example 2:00 today becomes 0:00 today, for both times.
                var StartEndTime = new DateTime(localDate.Year, localDate.Month, localDate.Day, 00, 00, 00, 000);
                Start_Time = StartEndTime;
                End_Time = StartEndTime;
                // The list is a snapshot of this table's rows; Add and Delete keep it in step by
                // hand after each successful save.
                List_Detail_Table_Price = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Id_Table));
            });
            // Always enabled; the edit fields go into the new row exactly as entered, with no
            // check on time order or price.
            Add_Table_Price = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                try
                {
                    var NewTablePrice = new Table_Detail_Prices()
                    {
                        Id_Table = Id_Table,
                        Start_Time = Start_Time,
                        End_Time = End_Time,
                        Price = Price
                    };
                    // The row is saved first and added to the visible list only after SaveChanges
                    // succeeds. On failure the row leaves the shared context, so no later save
                    // retries it, the message is shown and the list stays unchanged.
                    DataProvider.Ins.Data.Table_Detail_Prices.Add(NewTablePrice);
                    try
                    {
                        DataProvider.Ins.Data.SaveChanges();
                    }
                    catch
                    {
                        DataProvider.Ins.Data.Table_Detail_Prices.Remove(NewTablePrice);
                        throw;
                    }
                    List_Detail_Table_Price.Add(NewTablePrice);
                }
                catch (Exception ex)
                {
                    // Reached when saving fails, after the inner catch has already taken the new
                    // row back out of the context.
                    MessageBox.Show(ex.Message);
                }
            });
            Edit_Table_Price = new RelayCommand<object>((p) =>
            {
                // Edit and Delete stay disabled until a row is selected.
                if (Selected_Table_Price_Item == null)
                    return false;
                return true;
            }, (p) =>
            {
                try
                {
                    // The row is looked up again by Id in the context rather than edited through
                    // the list item; if none matches, nothing is written or saved.
                    var Get_Selected_Table_Price_Item = DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id == Selected_Table_Price_Item.Id).SingleOrDefault();
                    if (Get_Selected_Table_Price_Item != null)
                    {
                        Get_Selected_Table_Price_Item.Start_Time = Start_Time;
                        Get_Selected_Table_Price_Item.End_Time = End_Time;
                        Get_Selected_Table_Price_Item.Price = Price;
                        DataProvider.Ins.Data.SaveChanges();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            });
            Delete_Table_Price = new RelayCommand<object>((p) =>
            {
                if (Selected_Table_Price_Item == null)
                    return false;
                return true;
            }, (p) =>
            {
                try
                {
                    var Get_Selected_Table_Price_Item = DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id == Selected_Table_Price_Item.Id).SingleOrDefault();
                    if (Get_Selected_Table_Price_Item != null)
                    {
                        DataProvider.Ins.Data.Table_Detail_Prices.Remove(Get_Selected_Table_Price_Item);
                        DataProvider.Ins.Data.SaveChanges();
                        // Runs only after SaveChanges succeeds, so a failed delete leaves the row
                        // visible while the message box shows why.
                        List_Detail_Table_Price.Remove(Selected_Table_Price_Item);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            });
        }
    }
}
