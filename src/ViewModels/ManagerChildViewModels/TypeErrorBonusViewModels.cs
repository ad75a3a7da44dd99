/*
 * Backs a screen that lists stored penalty and bonus entries (Error_Users) and adds, edits and
 * deletes them. WindowLoaded builds the two type choices, whose labels depend on the current
 * culture, and wraps each entry in a display row with a running number per type and a colour. Add,
 * Edit and Delete write through DataProvider.Ins.Data and SaveChanges, then patch
 * List_Cust_Error_Bonus in place instead of reloading it. Selecting a row copies its entry into
 * the input properties that the commands read, and ResetAllInput clears them after each command.
 * WindowLoaded has to run before any selection, because the selection setter looks up
 * List_Type_Error_Or_Bonus.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

namespace Billiards_Manage_Software.ViewModels.ManagerChildViewModels
{
    class TypeErrorBonusViewModels : BaseViewModels
    {
        private ObservableCollection<Type_Error_Bonus> _List_Type_Error_Or_Bonus;
        public ObservableCollection<Type_Error_Bonus> List_Type_Error_Or_Bonus { get => _List_Type_Error_Or_Bonus; set { _List_Type_Error_Or_Bonus = value; OnPropertyChanged("List_Type_Error_Or_Bonus"); } }
        /// <summary>
        /// The property name differs from the field name, and the string passed to
        /// OnPropertyChanged must match the property name for bindings to refresh.
        /// </summary>
        private ObservableCollection<Cus_Error_Bonus> _List_Cus_Error_Bonus;
        public ObservableCollection<Cus_Error_Bonus> List_Cust_Error_Bonus { get => _List_Cus_Error_Bonus; set { _List_Cus_Error_Bonus = value; OnPropertyChanged("List_Cust_Error_Bonus"); } }

        private Type_Error_Bonus _Selected_Type_Error_Bonus_Item;
        public Type_Error_Bonus Selected_Type_Error_Bonus_Item { get => _Selected_Type_Error_Bonus_Item; set { _Selected_Type_Error_Bonus_Item = value; OnPropertyChanged("Selected_Type_Error_Bonus_Item"); } }

        private String _Error_Name;
        public String Error_Name { get => _Error_Name; set { _Error_Name = value; OnPropertyChanged("Error_Name"); } }
        private String _Error_Note;
        public String Error_Note { get => _Error_Note; set { _Error_Note = value; OnPropertyChanged("Error_Note"); } }
        private int? _Error_Price;
        public int? Error_Price { get => _Error_Price; set { _Error_Price = value; OnPropertyChanged("Error_Price"); } }

        private Cus_Error_Bonus _Selected_Error_Item;
        /// <summary>
        /// Choosing a row fills the inputs from its stored entry, so Edit starts from the current
        /// values. Setting it to null, as ResetAllInput does, leaves the inputs as they are.
        /// </summary>
        public Cus_Error_Bonus Selected_Error_Item
        {
            get => _Selected_Error_Item; set
            {
                _Selected_Error_Item = value; OnPropertyChanged("Selected_Error_Item");
                if (Selected_Error_Item != null)
                {
                    Error_Price = Selected_Error_Item.Error_User.Error_Price.Value;
                    Error_Name = Selected_Error_Item.Error_User.Error_Name;
                    Error_Note = Selected_Error_Item.Error_User.Error_Note;
                    // The type is matched by Id against the loaded list, so the selector shows the
                    // same instance it holds. It stays null if no Id matches.
                    Selected_Type_Error_Bonus_Item = List_Type_Error_Or_Bonus.Where(c => c.Id == Selected_Error_Item.Type).SingleOrDefault();
                }
            }
        }
        
        public System.Windows.Input.ICommand WindowLoaded { get; set; }
        public System.Windows.Input.ICommand Add_Error_Command { get; set; }
        public System.Windows.Input.ICommand Edit_Error_Command { get; set; }
        public System.Windows.Input.ICommand Delete_Error_Command { get; set; }
        public TypeErrorBonusViewModels()
        {
            WindowLoaded = new RelayCommand<Object>((p) => { return true; }, (p) => 
            {
                ResetAllInput();
                List_Type_Error_Or_Bonus = new ObservableCollection<Type_Error_Bonus>();
                // Every culture other than "vi-VN" gets the second set of labels. Ids 1 and 2 are
                // the same in both sets, so stored Type values line up with either set.
                if (Thread.CurrentThread.CurrentCulture.ToString() == "vi-VN")
                {
                    List_Type_Error_Or_Bonus.Add(new Type_Error_Bonus()
                    {
                        Id = 1,
                        Type_Name = "Phạt"
                    });
                    List_Type_Error_Or_Bonus.Add(new Type_Error_Bonus()
                    {
                        Id = 2,
                        Type_Name = "Thưởng"
                    });
                }
                else
                {
                    List_Type_Error_Or_Bonus.Add(new Type_Error_Bonus()
                    {
                        Id = 1,
                        Type_Name = "벌금"
                    });
                    List_Type_Error_Or_Bonus.Add(new Type_Error_Bonus()
                    {
                        Id = 2,
                        Type_Name = "상금"
                    });
                }
                // Rows are numbered per type in the order they are enumerated. For example, stored
                // types 1, 2, 1 give "1-1", "2-1", "1-2". Any Type other than 1 falls into the
                // else branch and is shown as type 2.
                var listError = new ObservableCollection<Error_Users>(DataProvider.Ins.Data.Error_Users);
                List_Cust_Error_Bonus = new ObservableCollection<Cus_Error_Bonus>();
                int errorcnt = 0;
                int bonuscnt = 0;
                foreach (Error_Users item in listError)
                {
                    var row = new Cus_Error_Bonus();
                    if (item.Type == 1)
                    {
                        errorcnt++;
                        row.Stt = "1-" + errorcnt.ToString();
                        row.Error_User = item;
                        row.Color = System.Windows.Media.Colors.Red;
                        row.Type = 1;
                    }
                    else
                    {
                        bonuscnt++;
                        row.Stt = "2-" + bonuscnt.ToString();
                        row.Error_User = item;
                        row.Color = System.Windows.Media.Colors.Green;
                        row.Type = 2;
                    }
                    List_Cust_Error_Bonus.Add(row);
                }
            });

            Add_Error_Command = new RelayCommand<Object>((p) => 
            {
                // Adding needs a name, a positive price and a type. !(> 0) also catches a null
                // price, which would otherwise be saved and break selecting the row later.
                if (string.IsNullOrEmpty(Error_Name) || !(Error_Price > 0) || Selected_Type_Error_Bonus_Item == null)
                    return false;

                // Rejects a name that an existing stored entry already has, so Add stays disabled
                // until the name is new.
                var sameName = DataProvider.Ins.Data.Error_Users.Where(c => c.Error_Name == Error_Name).SingleOrDefault();

                if (sameName != null)
                    return false;

                return true;
            }, (p) => 
            {

                // The type byte comes from the chosen selector item's Id, and the creation time is
                // the local clock.
                var error = new Error_Users()
                {
                    Error_Name = Error_Name,
                    Error_Price = Error_Price,
                    Error_Note = Error_Note,
                    Type = (byte)Selected_Type_Error_Bonus_Item.Id,
                    Created_Date = DateTime.Now
                };
                DataProvider.Ins.Data.Error_Users.Add(error);
                DataProvider.Ins.Data.SaveChanges();

                // The row is added only after SaveChanges succeeds. New_Error_Row then numbers it
                // after the rows already listed for its type.
                List_Cust_Error_Bonus.Add(New_Error_Row(error));
                ResetAllInput();
            });

            Edit_Error_Command = new RelayCommand<Object>((p) => {

                if (string.IsNullOrEmpty(Error_Name) || !(Error_Price > 0) || Selected_Error_Item == null)
                    return false;

                // The duplicate check leaves out the entry being edited, so saving it under its
                // own name is still allowed.
                var sameName = DataProvider.Ins.Data.Error_Users.Where(c => c.Error_Name == Error_Name && c.Id != Selected_Error_Item.Error_User.Id).SingleOrDefault();

                if (sameName != null)
                    return false;

                return true;
            }, (p) => 
            {
                // The entry is looked up again by Id and its fields are overwritten. A row whose
                // type is unchanged keeps its Stt and colour.
                var error = DataProvider.Ins.Data.Error_Users.Where(c => c.Id == Selected_Error_Item.Error_User.Id).SingleOrDefault();

                error.Error_Name = Error_Name;
                error.Error_Price = Error_Price;
                error.Error_Note = Error_Note;
                error.Type = (byte)Selected_Type_Error_Bonus_Item.Id;
                // A row whose type changes is replaced by one numbered and coloured as Add builds
                // it, so the list shows the new type and selecting it again does not restore the old one.
                if (Selected_Error_Item.Type != error.Type.Value)
                    List_Cust_Error_Bonus[List_Cust_Error_Bonus.IndexOf(Selected_Error_Item)] = New_Error_Row(error);

                DataProvider.Ins.Data.SaveChanges();
                // This call comes last because it nulls Selected_Error_Item, which every earlier
                // step reads.
                ResetAllInput();
            });

            Delete_Error_Command = new RelayCommand<Object>((p) => {
                if (Selected_Error_Item == null)
                    return false;
                return true; 
            }, (p) => 
            {
                var error = DataProvider.Ins.Data.Error_Users.Where(c => c.Id == Selected_Error_Item.Error_User.Id).SingleOrDefault();

                DataProvider.Ins.Data.Error_Users.Remove(error);
                DataProvider.Ins.Data.SaveChanges();
                // The other rows keep their numbers, so gaps can appear. New_Error_Row continues
                // after the highest number, not into a gap.
                List_Cust_Error_Bonus.Remove(Selected_Error_Item);
                ResetAllInput();
            });
        }

        // The list row for a stored entry: Stt continues its type's numbers after the highest
        // listed, e.g. with "1-1" and "1-3" listed a new penalty gets "1-4". Color follows the
        // type, as on load.
        Cus_Error_Bonus New_Error_Row(Error_Users error)
        {
            // Substring(2) skips a one-character type and the dash before parsing the number. If
            // no row of that type is listed, DefaultIfEmpty(0) makes the new row "type-1".
            return new Cus_Error_Bonus()
            {
                Error_User = error,
                Stt = error.Type.ToString() + "-" + ((List_Cust_Error_Bonus.Where(c => c.Type == error.Type).Select(c => int.Parse(c.Stt.Substring(2))).DefaultIfEmpty(0).Max()) + 1).ToString(),
                Color = error.Type == 1 ? System.Windows.Media.Colors.Red : System.Windows.Media.Colors.Green,
                Type = error.Type.Value
            };
        }

        /// <summary>
        /// Clears every input so that Add's and Edit's CanExecute fail until the user fills them in
        /// again. The selection is cleared last, and a null selection copies nothing back.
        /// </summary>
        public void ResetAllInput()
        {
            Error_Name = null;
            Error_Price = null;
            Error_Note = null;
            Selected_Type_Error_Bonus_Item = null;
            Selected_Error_Item = null;
        }
    }
}
