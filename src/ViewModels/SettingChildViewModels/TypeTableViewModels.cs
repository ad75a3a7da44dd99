/*
 * Lets the user add, rename and delete table types stored through DataProvider.Ins.Data, and open
 * the time-band price window of one type. WindowLoaded loads List_Table_Type, and selecting a type
 * copies its two names into the form, which Add and Edit then read. The list is never reloaded
 * after a change: Add and Delete change it by hand, and Edit relies on the list holding the same
 * rows.
 */
using Billiards_Manage_Software.Models;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    /// <summary>
    /// Settings view model for table types, named in both languages; the time-band prices of the
    /// chosen type are kept in the AddDetailTablePrice window, keyed by the type's Id.
    /// </summary>
    class TypeTableViewModels : BaseViewModels
    {
        /// <summary>
        /// Vn_Table_Name and Kr_Table_Name are the form fields that Add creates a type from and
        /// Edit writes onto the selected type.
        /// </summary>
        string _Vn_Table_Name;

        public string Vn_Table_Name
        {
            get { return _Vn_Table_Name; }
            set { _Vn_Table_Name = value; OnPropertyChanged("Vn_Table_Name"); }
        }

        string _Kr_Table_Name;

        public string Kr_Table_Name
        {
            get { return _Kr_Table_Name; }
            set { _Kr_Table_Name = value; OnPropertyChanged("Kr_Table_Name"); }
        }

        TableType _Selected_Table_Type_Item;

        public TableType Selected_Table_Type_Item
        {
            get { return _Selected_Table_Type_Item; }
            set
            {
                _Selected_Table_Type_Item = value;
                OnPropertyChanged("Selected_Table_Type_Item");
                // Setting null leaves the names in place, so the commands clear them explicitly
                // after resetting the selection.
                if (Selected_Table_Type_Item != null)
                {
                    Vn_Table_Name = Selected_Table_Type_Item.Vn_Table_Name;
                    Kr_Table_Name = Selected_Table_Type_Item.Kr_Table_Name;
                }
            }
        }

        ObservableCollection<TableType> _List_Table_Type;

        public ObservableCollection<TableType> List_Table_Type
        {
            get { return _List_Table_Type; }
            set { _List_Table_Type = value; OnPropertyChanged("List_Table_Type"); }
        }

        public ICommand WindowLoaded { get; set; }
        public ICommand Add_Table_Type_Command { get; set; }
        public ICommand Edit_Table_Type_Command { get; set; }
        public ICommand Delete_Table_Type_Command { get; set; }
        /// <summary>
        /// Enabled only while a table type is selected.
        /// </summary>
        public ICommand Open_Detail_Table_Price { get; set; }

        public TypeTableViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                // No ordering is applied here, unlike the price-change screen, which sorts types
                // by Id.
                List_Table_Type = new ObservableCollection<TableType>(DataProvider.Ins.Data.TableTypes);
            });

            // One name in either language is enough, as for tables.
            Add_Table_Type_Command = new RelayCommand<object>((p) =>
            {
                if (string.IsNullOrEmpty(Vn_Table_Name) && string.IsNullOrEmpty(Kr_Table_Name))
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // The new type is added to the list only after SaveChanges, and the form is then
                // cleared for the next entry.
                var tmp = new TableType
                {
                    Vn_Table_Name = Vn_Table_Name,
                    Kr_Table_Name = Kr_Table_Name
                };
                DataProvider.Ins.Data.TableTypes.Add(tmp);
                DataProvider.Ins.Data.SaveChanges();
                List_Table_Type.Add(tmp);
                Vn_Table_Name = null;
                Kr_Table_Name = null;
            });

            Edit_Table_Type_Command = new RelayCommand<object>((p) =>
            {
                if ((string.IsNullOrEmpty(Vn_Table_Name) && string.IsNullOrEmpty(Kr_Table_Name)) || Selected_Table_Type_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // The list holds the tracked rows, so the edited row shows its new names at once.
                var tmp = DataProvider.Ins.Data.TableTypes.Where(c => c.Id == Selected_Table_Type_Item.Id).SingleOrDefault();
                // Both names are overwritten with the form, so an empty field erases that
                // language's name.
                tmp.Vn_Table_Name = Vn_Table_Name;
                tmp.Kr_Table_Name = Kr_Table_Name;
                DataProvider.Ins.Data.SaveChanges();
                // Clearing the selection after the save leaves Edit and Delete disabled until a
                // row is picked again.
                Selected_Table_Type_Item = null;
                Vn_Table_Name = null;
                Kr_Table_Name = null;
            });

            Delete_Table_Type_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Table_Type_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // The row is removed from the store first and from the list second, using the
                // selected item before the selection is cleared.
                var tmp = DataProvider.Ins.Data.TableTypes.Where(c => c.Id == Selected_Table_Type_Item.Id).SingleOrDefault();
                DataProvider.Ins.Data.TableTypes.Remove(tmp);
                DataProvider.Ins.Data.SaveChanges();
                List_Table_Type.Remove(Selected_Table_Type_Item);
                Selected_Table_Type_Item = null;
                Vn_Table_Name = null;
                Kr_Table_Name = null;
            });

            // Table_Detail_Prices.Id_Table holds a table type Id; the window reads Id_Table when it
            // loads, so it is set before the window is shown.
            Open_Detail_Table_Price = new RelayCommand<object>((p) =>
            {
                if (Selected_Table_Type_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                AddDetailTablePrice window = new AddDetailTablePrice();
                (window.DataContext as AddDetailTablePriceWinDowViewModels).Id_Table = Selected_Table_Type_Item.Id;
                // ShowDialog blocks until the price window is closed; nothing here is reloaded
                // afterwards.
                window.ShowDialog();
            });
        }
    }
}
