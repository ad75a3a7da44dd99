/*
 * Maintains staff accounts: WindowLoaded fills roles, users and two salary types, and choosing a
 * user copies that user's data into the form fields. Add_User_Command inserts a new user,
 * Edit_User_Command updates the selected one, and Delete_User_Command removes it unless its Role
 * is 1. The add and edit guards read the password from the PasswordBox passed as the command
 * parameter, because the box is not bound. The edit guard also keeps that box so ResetAllInput can
 * clear it. Add rejects an account name that is already in use, and edit rejects one used by any
 * other user.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels.ManagerChildViewModels
{
    class AddUserViewModels : BaseViewModels
    {
        private ObservableCollection<UserRole> _List_Role;
        private ObservableCollection<Type_Salary> _List_Salary_Type;
        private ObservableCollection<User> _List_Users;

        private User _Selected_User_Item;
        private Type_Salary _Selected_Type_Salary_Item;
        private UserRole _Selected_Role_Item;

        /// <summary>
        /// Set only by the edit command's guard; until then it is null and ResetAllInput skips
        /// clearing it.
        /// </summary>
        private PasswordBox _PasswordBox;

        private string _Account;
        private string _Password;
        private string _Real_Name;
        private string _Number_Phone;
        private string _Address;
        private int? _Salary;
        private int? _Non_Working_Day;
        private DateTime _Date_Of_Birth;

        private DateTime _Start_Time;
        private DateTime _End_Time;

        /// <summary>
        /// Captured at construction and used to parse today's short date string when shift times
        /// are placed on today.
        /// </summary>
        CultureInfo Current_Culture = CultureInfo.CurrentCulture;

        public User Selected_User_Item
        {
            get { return _Selected_User_Item; }
            // Role and salary type are matched by Id in List_Role and List_Salary_Type, so
            // WindowLoaded must have filled them before a user is selected.
            set
            {
                _Selected_User_Item = value;
                OnPropertyChanged("Selected_User_Item");
                if (Selected_User_Item != null)
                {
                    Selected_Role_Item = List_Role.Where(c => c.Id == Selected_User_Item.Role).SingleOrDefault();
                    Account = Selected_User_Item.Account;
                    Real_Name = Selected_User_Item.Real_Name;
                    Number_Phone = Selected_User_Item.Number_Phone;
                    Password = Selected_User_Item.Password;
                    // Requires the stored user to have Date_Of_Birth, Start_Time and End_Time;
                    // calling .Value on a null one throws InvalidOperationException.
                    Date_Of_Birth = Selected_User_Item.Date_Of_Birth.Value;
                    Address = Selected_User_Item.Address;
                    // Salary is assigned only when the user has one, while Non_Working_Day and the
                    // salary type are set to null when absent.
                    if (Selected_User_Item.Salary != null)
                    {
                        Salary = Selected_User_Item.Salary;
                    }
                    // Formatting and re-parsing today's short date gives today at midnight; adding
                    // the stored TimeOfDay moves the shift onto today, so a stored 08:30 becomes
                    // today 08:30.
                    var date = Convert.ToDateTime(DateTime.Now.ToShortDateString(), Current_Culture.DateTimeFormat);
                    Start_Time = date + Selected_User_Item.Start_Time.Value.TimeOfDay;
                    End_Time = date + Selected_User_Item.End_Time.Value.TimeOfDay;

                    if (Selected_User_Item.Non_Working_Day != null)
                    {
                        Non_Working_Day = Selected_User_Item.Non_Working_Day;
                    }
                    else
                    {
                        Non_Working_Day = null;
                    }
                    if (Selected_User_Item.Type_Salary != null)
                    {
                        Selected_Type_Salary_Item = List_Salary_Type.Where(c => c.Id == Selected_User_Item.Type_Salary.Value).SingleOrDefault();
                    }
                    else
                    {
                        Selected_Type_Salary_Item = null;
                    }
                }
            }
        }

        public ObservableCollection<User> List_Users
        {
            get { return _List_Users; }
            set { _List_Users = value; OnPropertyChanged("List_Users"); }
        }

        public Type_Salary Selected_Type_Salary_Item
        {
            get { return _Selected_Type_Salary_Item; }
            set { _Selected_Type_Salary_Item = value; OnPropertyChanged("Selected_Type_Salary_Item"); }
        }

        public UserRole Selected_Role_Item
        {
            get { return _Selected_Role_Item; }
            set { _Selected_Role_Item = value; OnPropertyChanged("Selected_Role_Item"); }
        }

        public string Account
        {
            get { return _Account; }
            set { _Account = value; OnPropertyChanged("Account"); }
        }
        public string Password
        {
            get { return _Password; }
            set { _Password = value; OnPropertyChanged("Password"); }
        }
        public string Real_Name
        {
            get { return _Real_Name; }
            set { _Real_Name = value; OnPropertyChanged("Real_Name"); }
        }
        public string Number_Phone
        {
            get { return _Number_Phone; }
            set { _Number_Phone = value; OnPropertyChanged("Number_Phone"); }
        }
        public string Address
        {
            get { return _Address; }
            set { _Address = value; OnPropertyChanged("Address"); }
        }
        public int? Salary
        {
            get { return _Salary; }
            set { _Salary = value; OnPropertyChanged("Salary"); }
        }
        public int? Non_Working_Day
        {
            get { return _Non_Working_Day; }
            set { _Non_Working_Day = value; OnPropertyChanged("Non_Working_Day"); }
        }
        public DateTime Date_Of_Birth
        {
            get { return _Date_Of_Birth; }
            set { _Date_Of_Birth = value; OnPropertyChanged("Date_Of_Birth"); }
        }

        public DateTime Start_Time
        {
            get { return _Start_Time; }
            set { _Start_Time = value; OnPropertyChanged("Start_Time"); }
        }

        public DateTime End_Time
        {
            get { return _End_Time; }
            set { _End_Time = value; OnPropertyChanged("End_Time"); }
        }

        public ObservableCollection<Type_Salary> List_Salary_Type
        {
            get { return _List_Salary_Type; }
            set { _List_Salary_Type = value; OnPropertyChanged("List_Salary_Type"); }
        }

        public ObservableCollection<UserRole> List_Role
        {
            get { return _List_Role; }
            set { _List_Role = value; OnPropertyChanged("List_Role"); }
        }

        public ICommand WindowLoaded { get; set; }
        public ICommand Add_User_Command { get; set; }
        public ICommand Edit_User_Command { get; set; }
        public ICommand Delete_User_Command { get; set; }

        public AddUserViewModels()
        {
            #region Command
            WindowLoaded = new RelayCommand<Object>((p) =>
            {
                return true;
            }, (p) =>
            {
                // Clears the form before the lists are loaded, and Date_Of_Birth defaults to
                // today.
                ResetAllInput();
                Date_Of_Birth = DateTime.Now;
                List_Salary_Type = new ObservableCollection<Type_Salary>();
                // Both branches add Ids 1 and 2, so the Type_Salary saved on a user does not
                // depend on the UI culture; only the labels differ.
                if (Thread.CurrentThread.CurrentCulture.ToString() == "vi-VN")
                {
                    List_Salary_Type.Add(new Type_Salary() { Id = 1, Type_Salary_Name = "Tính lươnng theo tháng" });
                    List_Salary_Type.Add(new Type_Salary() { Id = 2, Type_Salary_Name = "Tính lương theo giờ" });
                }
                else
                {
                    List_Salary_Type.Add(new Type_Salary() { Id = 1, Type_Salary_Name = "월급 기준" });
                    List_Salary_Type.Add(new Type_Salary() { Id = 2, Type_Salary_Name = "시급 기준" });
                }
                List_Role = new ObservableCollection<UserRole>(DataProvider.Ins.Data.UserRoles);
                List_Users = new ObservableCollection<User>(DataProvider.Ins.Data.Users);
            });
            Delete_User_Command = new RelayCommand<PasswordBox>((p) =>
            {
                if (Selected_User_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                try
                {
                    // An account with Role 1 is never deleted: a message is shown and the
                    // selection is cleared instead.
                    if (Selected_User_Item.Role == 1)
                    {
                        MessageBox.Show("Không được xóa tài khoản Giám Đốc");
                        Selected_User_Item = null;
                    }
                    else
                    {
                        var tmpUser = DataProvider.Ins.Data.Users.Where(c => c.Id == Selected_User_Item.Id).SingleOrDefault();
                        DataProvider.Ins.Data.Users.Remove(tmpUser);
                        DataProvider.Ins.Data.SaveChanges();
                        // Reloads the whole user list from the database after the delete.
                        List_Users = new ObservableCollection<User>(DataProvider.Ins.Data.Users);
                        ResetAllInput();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            });
            Add_User_Command = new RelayCommand<PasswordBox>((p) =>
            {
                if (p == null)
                {
                    return false;
                }
                // Reads the PasswordBox each time the guard runs, because its Password cannot be
                // bound; this keeps the Password property current before execute uses it.
                Password = p.Password;
                if (Selected_Role_Item == null || String.IsNullOrEmpty(Account) ||
                   String.IsNullOrEmpty(Number_Phone) || String.IsNullOrEmpty(Address) || Start_Time == null || End_Time == null || Date_Of_Birth == null
                    || String.IsNullOrEmpty(Password) || String.IsNullOrEmpty(Real_Name))
                {
                    return false;
                }



                // Queries the database on each guard evaluation so a taken account name disables
                // Add at once.
                var sameAccount = DataProvider.Ins.Data.Users.Where(c => c.Account == Account).SingleOrDefault();
                if (sameAccount != null)
                {
                    return false;
                }


                return true;
            }, (p) =>
            {
                try
                {
                    // New users start with Active = 0; Type_Salary is null when no salary type is
                    // chosen.
                    User NewUser = new User()
                    {
                        Account = Account,
                        Password = Password,
                        Real_Name = Real_Name,
                        Date_Of_Birth = Date_Of_Birth,
                        Number_Phone = Number_Phone,
                        Active = 0,
                        Created_Date = DateTime.Now,
                        Role = (byte?)Selected_Role_Item.Id,
                        Salary = Salary,
                        Start_Time = Start_Time,
                        End_Time = End_Time,
                        Address = Address,
                        Type_Salary = (Selected_Type_Salary_Item == null ? (int?)null : Selected_Type_Salary_Item.Id),
                        Non_Working_Day = Non_Working_Day
                    };
                    DataProvider.Ins.Data.Users.Add(NewUser);
                    DataProvider.Ins.Data.SaveChanges();
                    // Appends the saved user to the shown list instead of reloading it.
                    List_Users.Add(NewUser);
                    ResetAllInput();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            });
            Edit_User_Command = new RelayCommand<PasswordBox>((p) =>
            {
                if (p == null)
                {
                    return false;
                }
                Password = p.Password;
                // Keeps the box so ResetAllInput can blank it after a save.
                _PasswordBox = p;
                if (Selected_Role_Item == null || String.IsNullOrEmpty(Account) ||
                    String.IsNullOrEmpty(Number_Phone) || String.IsNullOrEmpty(Address) || Start_Time == null || End_Time == null || Date_Of_Birth == null
                    || String.IsNullOrEmpty(Password) || String.IsNullOrEmpty(Real_Name))
                {
                    return false;
                }
                // The duplicate check leaves out the selected user's own Id, so keeping the same
                // account name is allowed; with nothing selected the check is skipped.
                if (Selected_User_Item != null && DataProvider.Ins.Data.Users.Where(c => c.Account == Account && c.Id != Selected_User_Item.Id).Count() > 0)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                try
                {
                    // Changes the entity tracked by the context, so SaveChanges writes the
                    // assigned fields without an explicit update call.
                    User user = DataProvider.Ins.Data.Users.Where(c => c.Id == Selected_User_Item.Id).SingleOrDefault();
                    user.Account = Account;
                    if (!String.IsNullOrEmpty(Password))
                    {
                        user.Password = Password;
                    }
                    user.Real_Name = Real_Name;
                    user.Date_Of_Birth = Date_Of_Birth;
                    user.Number_Phone = Number_Phone;
                    // Every edit sets Active back to 0.
                    user.Active = 0;
                    user.Role = (byte?)Selected_Role_Item.Id;
                    user.Salary = Salary;
                    user.Non_Working_Day = Non_Working_Day;
                    user.Type_Salary = (Selected_Type_Salary_Item == null ? (int?)null : Selected_Type_Salary_Item.Id);
                    user.Start_Time = Start_Time;
                    user.End_Time = End_Time;
                    user.Address = Address;
                    DataProvider.Ins.Data.SaveChanges();
                    ResetAllInput();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            });
            #endregion
        }
        /// <summary>
        /// Clears every form field and resets the dates to now, since the AddHours(0),
        /// AddMinutes(0) and AddSeconds(0) calls change nothing. Selected_User_Item is not cleared.
        /// </summary>
        public void ResetAllInput()
        {
            try
            {
                // Throws while _PasswordBox is still null, before the edit guard has run; the
                // empty catch lets the reset go on.
                _PasswordBox.Password = null;
            }
            catch (Exception) { }
            Account = null;
            Password = null;
            Real_Name = null;
            Date_Of_Birth = DateTime.Now;
            Number_Phone = null;
            Selected_Role_Item = null;
            Selected_Type_Salary_Item = null;
            Start_Time = DateTime.Now.AddHours(0).AddMinutes(0).AddSeconds(0);
            End_Time = DateTime.Now.AddHours(0).AddMinutes(0).AddSeconds(0);
            Address = null;
            Salary = null;
            Non_Working_Day = null;
        }
    }
}
