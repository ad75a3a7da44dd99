/*
 * Lists staff users and error or bonus definitions, lets a manager record one definition against a
 * staff member, and shows, filters and deletes those records. WindowLoaded turns each definition
 * into a Cus_Error_Bonus row with a type, colour and per-type running number. Selecting a row
 * copies its price and note into editable fields. Add_Error_User_Command saves a User_Check_Errors
 * record built from those fields, the selected staff member and the logged-in manager, then
 * reloads today's records and clears the form. Every change goes through DataProvider.Ins.Data and
 * is followed by SaveChanges.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace Billiards_Manage_Software.ViewModels.ManagerChildViewModels
{
    class AddErrorBonusViewModels : BaseViewModels
    {
        private ObservableCollection<User> _List_Users;
        private ObservableCollection<Cus_Error_Bonus> _List_Cus_Error_Bonus;

        private Cus_Error_Bonus _Selected_Error_Item;
        private User _Selected_User_Item;
        /// <summary>
        /// The recorded entry chosen in List_Users_Check_Errors, used by the delete command; it is
        /// separate from Selected_Error_Item, which is a definition.
        /// </summary>
        private User_Check_Errors _Selected_Item;

        private string _Error_Note;
        /// <summary>
        /// Nullable so the form can be cleared after an add; the add guard tests Error_Price &lt;
        /// 0, which is false for null, so a null price does not block the command.
        /// </summary>
        private int? _Error_Price;
        private DateTime _Start_Filter_Error_Date;
        private DateTime _End_Filter_Error_Date;
        private ObservableCollection<User_Check_Errors> _List_Users_Check_Errors;

        public ObservableCollection<User> List_Users { get => _List_Users; set { _List_Users = value; OnPropertyChanged("List_Users"); } }
        public User_Check_Errors Selected_Item { get => _Selected_Item; set { _Selected_Item = value; OnPropertyChanged("Selected_Item"); } }
        public DateTime Start_Filter_Error_Date { get => _Start_Filter_Error_Date; set { _Start_Filter_Error_Date = value; OnPropertyChanged("Start_Filter_Error_Date"); } }
        public DateTime End_Filter_Error_Date { get => _End_Filter_Error_Date; set { _End_Filter_Error_Date = value; OnPropertyChanged("End_Filter_Error_Date"); } }
        /// <summary>
        /// Filled when a definition is selected; the add command reads the name from
        /// Selected_Error_Item.Error_User instead.
        /// </summary>
        string Error_Name { get; set; }

        public int? Error_Price
        {
            get { return _Error_Price; }
            set { _Error_Price = value; OnPropertyChanged("Error_Price"); }
        }
        public string Error_Note
        {
            get { return _Error_Note; }
            set { _Error_Note = value; OnPropertyChanged("Error_Note"); }
        }
        public ObservableCollection<User_Check_Errors> List_Users_Check_Errors
        {
            get { return _List_Users_Check_Errors; }
            set { _List_Users_Check_Errors = value; OnPropertyChanged("List_Users_Check_Errors"); }
        }
        public ObservableCollection<Cus_Error_Bonus> List_Cust_Error_Bonus
        {
            get { return _List_Cus_Error_Bonus; }
            set { _List_Cus_Error_Bonus = value; OnPropertyChanged("List_Cust_Error_Bonus"); }
        }

        public Cus_Error_Bonus Selected_Error_Item
        {
            get { return _Selected_Error_Item; }
            // After notifying, copies the definition's price, name and note into the edit fields
            // so price and note can be changed before adding; setting null leaves the previous
            // values in place.
            set { _Selected_Error_Item = value; OnPropertyChanged("Selected_Error_Item");
                if (Selected_Error_Item != null)
                {
                    Error_Price = Selected_Error_Item.Error_User.Error_Price.Value;
                    Error_Name = Selected_Error_Item.Error_User.Error_Name;
                    Error_Note = Selected_Error_Item.Error_User.Error_Note;
                }    
            }
        }
        public User Selected_User_Item
        {
            get { return _Selected_User_Item; }
            set { _Selected_User_Item = value; OnPropertyChanged("Selected_User_Item"); }
        }

        public ICommand WindowLoaded { get; set; }
        public ICommand Add_Error_User_Command { get; set; }
        public ICommand Filter_Error_Command { get; set; }
        public ICommand Delete_Error_User_Command { get; set; }

        public AddErrorBonusViewModels()
        {
            #region Command
            WindowLoaded = new RelayCommand<Object>((p) =>
            {
                return true;
            }, (p) =>
            {
                // Both filter dates start at the current moment; the filter command widens them to
                // whole days.
                Start_Filter_Error_Date = DateTime.Now;
                End_Filter_Error_Date = DateTime.Now;
                List_Users = new ObservableCollection<User>(DataProvider.Ins.Data.Users);
                List_Cust_Error_Bonus = new ObservableCollection<Cus_Error_Bonus>();

                var _List = new ObservableCollection<Error_Users>(DataProvider.Ins.Data.Error_Users);
                int vp_err = 0;
                int bonus_Err = 0;
                foreach (var item in _List)
                {
                    var tmp = new Cus_Error_Bonus();
                    // A null Type counts as 0 and goes to the else branch, so only Type 1 is red.
                    // Example: types 1, null, 1, 2 give Stt "1-1", "2-1", "1-2", "2-2", each type
                    // with its own counter.
                    if ((item.Type ?? 0) == 1)
                    {
                        vp_err++;
                        tmp.Stt = "1-" + vp_err.ToString();
                        tmp.Error_User = item;
                        tmp.Color = Colors.Red;
                        tmp.Type = 1;
                    }
                    else
                    {
                        bonus_Err++;
                        tmp.Stt = "2-" + bonus_Err.ToString();
                        tmp.Error_User = item;
                        tmp.Color = Colors.Green;
                        tmp.Type = 2;
                    }
                    List_Cust_Error_Bonus.Add(tmp);
                }
            });
            Add_Error_User_Command = new RelayCommand<Object>((p) =>
            {
                // Adding needs a staff member and a definition; the price may be null or zero but
                // not negative.
                if (Selected_User_Item == null || Selected_Error_Item == null || Error_Price < 0)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // Both the manager Id and Real_Name come from the Users row whose Id equals
                // Id_Login, read from a new LoginWindowViewModels.
                var UserLoginVM = new LoginWindowViewModels();
                int Id = DataProvider.Ins.Data.Users.Where(c => c.Id == UserLoginVM.Id_Login).SingleOrDefault().Id;
                string Admin_Name = DataProvider.Ins.Data.Users.Where(c => c.Id == UserLoginVM.Id_Login).SingleOrDefault().Real_Name;
                // The record stores both ids and the staff, manager and error names; Type comes
                // from the definition and price and note from the edited fields.
                User_Check_Errors AddErr = new User_Check_Errors()
                {
                    Id_Staff = Selected_User_Item.Id,
                    Id_Error = Selected_Error_Item.Error_User.Id,
                    Error_Name = Selected_Error_Item.Error_User.Error_Name,
                    Error_Price = Error_Price,
                    Error_Note = Error_Note,
                    Id_Manager = Id,
                    Admin_Name = Admin_Name,
                    Type = Selected_Error_Item.Type,
                    Created_Date = DateTime.Now,
                    Staff_Name = Selected_User_Item.Real_Name
                };
                DataProvider.Ins.Data.User_Check_Errors.Add(AddErr);
                DataProvider.Ins.Data.SaveChanges();

                // Switching the filter to today, 00:00:00 to 23:59:59, and re-querying makes the
                // newly saved record appear in the list.
                Start_Filter_Error_Date = DateTime.Now.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
                End_Filter_Error_Date = DateTime.Now.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                List_Users_Check_Errors = new ObservableCollection<User_Check_Errors>(DataProvider.Ins.Data.User_Check_Errors.Where(c => c.Created_Date >= this.Start_Filter_Error_Date && c.Created_Date <= this.End_Filter_Error_Date));
                Error_Note = null;
                Error_Price = null;
                // Setting the selection to null skips the copy step in the setter, so the fields
                // cleared just above stay empty.
                Selected_Error_Item = null;
                Selected_User_Item = null;
            });
            Delete_Error_User_Command = new RelayCommand<Object>((p) =>
            {
                if (Selected_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // Looks up the record by Id in the context so the entity passed to Remove belongs
                // to it.
                User_Check_Errors Check_Error = DataProvider.Ins.Data.User_Check_Errors.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                if (Check_Error != null)
                {
                    DataProvider.Ins.Data.User_Check_Errors.Remove(Check_Error);
                    DataProvider.Ins.Data.SaveChanges();

                    // Removes the row from the displayed collection instead of re-querying.
                    List_Users_Check_Errors.Remove(Selected_Item);
                    Selected_Item = null;
                    Selected_Error_Item = null;
                    Selected_User_Item = null;
                }
            });
            Filter_Error_Command = new RelayCommand<Object>((p) =>
            {
                return true;
            }, (p) =>
            {
                // Widens the chosen dates to whole days. Example: start 5 March 14:20 and end 7
                // March 09:00 give 5 March 00:00:00 to 7 March 23:59:59.
                DateTime Start_Date = Start_Filter_Error_Date.Date.AddHours(0).AddMinutes(0).AddSeconds(0);
                DateTime End_Date = End_Filter_Error_Date.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                List_Users_Check_Errors = new ObservableCollection<User_Check_Errors>(DataProvider.Ins.Data.User_Check_Errors.Where(c => c.Created_Date >= Start_Date && c.Created_Date <= End_Date));
            });
            #endregion
        }
    }
}
