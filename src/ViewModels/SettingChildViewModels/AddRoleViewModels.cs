/*
 * Lets the user create, rename and delete user roles and choose which of seven modules each role
 * may open. Selecting a role in Selected_Role_Item copies its name and parses its comma-separated
 * Module_Access string into the seven Manager_* flags. When Add or Edit saves a role,
 * Get_Module_Access turns the flags back into that string. WindowLoaded fills List_Role from the
 * shared DataProvider context, and Add and Delete then keep that collection in step with the
 * database, so WindowLoaded has to run before either of them.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    class AddRoleViewModels:BaseViewModels
    {
        #region Default Permission

        /// <summary>
        /// Each Manager_* flag holds either 0 (no access) or its module's own number, 1 for Product
        /// through 7 for User, as set in the Selected_Role_Item setter. Get_Module_Access only
        /// tests for non-zero, so any non-zero value a view writes here also grants access.
        /// </summary>
        int _Manager_Product;

        public int Manager_Product
        {
            get { return _Manager_Product; }
            set { _Manager_Product = value; OnPropertyChanged("Manager_Product"); }
        }

        int _Manager_Menu;

        public int Manager_Menu
        {
            get { return _Manager_Menu; }
            set { _Manager_Menu = value; OnPropertyChanged("Manager_Menu"); }
        }
        int _Manager_Order;

        public int Manager_Order
        {
            get { return _Manager_Order; }
            set { _Manager_Order = value; OnPropertyChanged("Manager_Order"); }
        }

        int _Manager_Customer;

        public int Manager_Customer
        {
            get { return _Manager_Customer; }
            set { _Manager_Customer = value; OnPropertyChanged("Manager_Customer"); }
        }

        int _Manager_Setting;

        public int Manager_Setting
        {
            get { return _Manager_Setting; }
            set { _Manager_Setting = value; OnPropertyChanged("Manager_Setting"); }
        }

        int _Manager_Sale;

        public int Manager_Sale
        {
            get { return _Manager_Sale; }
            set { _Manager_Sale = value; OnPropertyChanged("Manager_Sale"); }
        }

        int _Manager_User;

        public int Manager_User
        {
            get { return _Manager_User; }
            set { _Manager_User = value; OnPropertyChanged("Manager_User"); }
        }

        /// <summary>
        /// Add and Edit both save this as the role name and clear it after saving. Neither clears
        /// the Manager_* flags, so the next role added starts with the previous flags.
        /// </summary>
        string _Role_Name;

        public string Role_Name
        {
            get { return _Role_Name; }
            set { _Role_Name = value; OnPropertyChanged("Role_Name"); }
        }

        UserRole _Selected_Role_Item;

        public UserRole Selected_Role_Item
        {
            get { return _Selected_Role_Item; }
            set
            {
                _Selected_Role_Item = value;
                OnPropertyChanged("Selected_Role_Item");
                // Assigning null only raises the change notification; the name and flags keep
                // their previous values.
                if (Selected_Role_Item!=null)
                {
                    Role_Name = Selected_Role_Item.Role_Name;
                    // A null or empty Module_Access means no module access, and the else branch
                    // zeroes every flag.
                    if (!string.IsNullOrEmpty(Selected_Role_Item.Module_Access))
                    {
                        // Get_Module_Access ends the string with a comma, so splitting "1,3,7,"
                        // yields a trailing empty token, which matches no case and is ignored.
                        var tmp = Selected_Role_Item.Module_Access.Split(',').ToList();
                        //Reset 
                        Manager_Product = 0;
                        Manager_Menu = 0;
                        Manager_Order = 0;
                        Manager_Customer = 0;
                        Manager_Setting = 0;
                        Manager_Sale = 0;
                        Manager_User = 0;
                        // Each case sets its own flag and zeroes the flags numbered above it, so
                        // tokens take effect in the ascending order Get_Module_Access writes them.
                        // For "1,3,7," the loop ends with Product=1, Order=3, User=7 and the other
                        // four at 0. Tokens outside "1" to "7" are skipped.
                        foreach (var item in tmp)
                        {
                            switch (item)
                            {
                                case "1":
                                    {
                                        Manager_Product = 1;
                                        Manager_Menu = 0;
                                        Manager_Order = 0;
                                        Manager_Customer = 0;
                                        Manager_Setting = 0;
                                        Manager_Sale = 0;
                                        Manager_User = 0;
                                    }
                                    break;
                                case "2":
                                    {
                                        Manager_Menu = 2;
                                        Manager_Order = 0;
                                        Manager_Customer = 0;
                                        Manager_Setting = 0;
                                        Manager_Sale = 0;
                                        Manager_User = 0;
                                    }
                                    break;
                                case "3":
                                    {
                                        Manager_Order = 3;
                                        Manager_Customer = 0;
                                        Manager_Setting = 0;
                                        Manager_Sale = 0;
                                        Manager_User = 0;
                                    }
                                    break;
                                case "4":
                                    {
                                        Manager_Customer = 4;
                                        Manager_Setting = 0;
                                        Manager_Sale = 0;
                                        Manager_User = 0;
                                    }
                                    break;
                                case "5":
                                    {
                                        Manager_Setting = 5;
                                        Manager_Sale = 0;
                                        Manager_User = 0;
                                    }
                                    break;
                                case "6":
                                    {
                                        Manager_Sale = 6;
                                        Manager_User = 0;
                                    }
                                    break;
                                case "7":
                                    {
                                        Manager_User = 7;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        Manager_Product = 0;
                        Manager_Menu = 0;
                        Manager_Order = 0;
                        Manager_Customer = 0;
                        Manager_Setting = 0;
                        Manager_Sale = 0;
                        Manager_User = 0;
                    }
                }
            }
        }

        ObservableCollection<UserRole> _List_Role;

        public ObservableCollection<UserRole> List_Role
        {
            get { return _List_Role; }
            set { _List_Role = value; OnPropertyChanged("List_Role"); }
        }

        #endregion

        #region Command Window Loaded
        public ICommand WindowLoaded { get; set; }
        #endregion

        #region Add Edit Delete Command

        public ICommand Add_Role_Command { get; set; }
        public ICommand Edit_Role_Command { get; set; }
        public ICommand Delete_Role_Command { get; set; }
        #endregion

        public AddRoleViewModels()
        {
            // Rebuilds List_Role from the context's UserRoles each time the window loads; the
            // command can always run.
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                List_Role = new ObservableCollection<UserRole>(DataProvider.Ins.Data.UserRoles);
            });

            #region Add Command

            // Enabled only for a name that is not null, empty or whitespace and that no stored
            // role already has. For example, with a stored role named "Admin", typing "Admin"
            // disables Add.
            Add_Role_Command = new RelayCommand<object>((p) =>
            {
                if(string.IsNullOrEmpty(Role_Name) || string.IsNullOrWhiteSpace(Role_Name))
                {
                    return false;
                }
                if (DataProvider.Ins.Data.UserRoles.Where(c=>c.Role_Name==Role_Name).Count()>0)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // New roles get Active = 0, a value rather than null, and that value is what lets
                // the Delete command remove them later.
                UserRole tmp = new UserRole
                {
                    Role_Name = Role_Name,
                    Module_Access = Get_Module_Access(),
                    Active=0
                };
                DataProvider.Ins.Data.UserRoles.Add(tmp);
                // The role is saved before it goes into List_Role. If SaveChanges throws, the
                // exception leaves this command and the list is untouched.
                DataProvider.Ins.Data.SaveChanges();
                List_Role.Add(tmp);
                Role_Name = null;
            });

            #endregion

            #region Edit
            Edit_Role_Command = new RelayCommand<object>((p) =>
            {
                // Needs a non-blank name and a selected role before the name check below runs.
                if (string.IsNullOrEmpty(Role_Name) || string.IsNullOrWhiteSpace(Role_Name)||Selected_Role_Item==null)
                {
                    return false;
                }
                // As in Add, no other role may already have the name; the edited role may keep its own.
                if (DataProvider.Ins.Data.UserRoles.Where(c=>c.Role_Name==Role_Name && c.Id!=Selected_Role_Item.Id).Count()>0)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // Reloads the selected role from the context by Id and changes that entity. The
                // role with Id 1 is refused with a message, and nothing is saved.
                var item = DataProvider.Ins.Data.UserRoles.Where(c => c.Id == Selected_Role_Item.Id).SingleOrDefault();
                if (item.Id==1)
                {
                    MessageBox.Show("Đây là thông tin mặc định. Không được sửa");
                    return;
                }
                item.Role_Name = Role_Name;
                item.Module_Access = Get_Module_Access();

                DataProvider.Ins.Data.SaveChanges();

                // Only Role_Name is cleared afterwards; the selection and the flags stay as they
                // were, and List_Role is not rebuilt.
                Role_Name = null;
            });
            #endregion

            #region DElete
            Delete_Role_Command = new RelayCommand<object>((p) =>
            {
                // Only needs a selection; whether the role may be removed is decided when the
                // command runs.
                if (Selected_Role_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                var item = DataProvider.Ins.Data.UserRoles.Where(c => c.Id == Selected_Role_Item.Id).SingleOrDefault();
                // Protection here rests on Active being null, not on the Id 1 check that Edit
                // uses. Roles created by Add have Active = 0 and can be deleted.
                if (!item.Active.HasValue)
                {
                    MessageBox.Show("Đây là thông tin mặc định. Không được xóa");
                    return;
                }
                DataProvider.Ins.Data.UserRoles.Remove(item);
                DataProvider.Ins.Data.SaveChanges();
                Role_Name = null;
                // The role leaves List_Role only after SaveChanges succeeds, so a failed delete
                // leaves the list showing it.
                List_Role.Remove(Selected_Role_Item);
            }); 
            #endregion
        }

        /// <summary>
        /// Builds the access string from the flags in fixed order 1 to 7, each number followed by a
        /// comma: with Product and Order set the result is "1,3,". With no flag set, kq stays null;
        /// that null is stored as Module_Access and read back by Selected_Role_Item as no access.
        /// </summary>
        public string Get_Module_Access()
        {
            // Starts as null; += on a null string treats it as empty, so whichever flag is the
            // first non-zero one starts the string correctly.
            string kq = null;
            if (Manager_Product !=0)
            {
                kq = "1,";
            }
            if (Manager_Menu != 0)
            {
                kq += "2,";
            }
            if (Manager_Order != 0)
            {
                kq += "3,";
            }
            if (Manager_Customer != 0)
            {
                kq += "4,";
            }
            if (Manager_Setting != 0)
            {
                kq += "5,";
            }
            if (Manager_Sale != 0)
            {
                kq += "6,";
            }
            if(Manager_User!=0)
            {
                kq += "7,";
            }
            return kq;
        }
    }
}
