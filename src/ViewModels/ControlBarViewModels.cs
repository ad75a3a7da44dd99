/*
 * Backs the control bar: window chrome actions, language switching and navigation to the
 * application's screens. Most navigation commands create a New_Login_Window and give its
 * LoginWindowViewModels a Module_Access code, an isWindow flag and the element to open after a
 * successful login. They then show that window modally. The home page and customer screens skip
 * the login and replace MainViewModels.Current_View on the main window directly. The product
 * screen skips the login only when the login view model already carries a sale identity. Minimize,
 * maximize and drag find the hosting window by walking up from the control passed as the command
 * parameter.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Billiards_Manage_Software.UserControlBilliards;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// Every command is created in the constructor, so the bound view sees them as soon as this
    /// view model is its DataContext.
    /// </summary>
    public class ControlBarViewModels : BaseViewModels
    {
        string _Language_Content;
        bool _Language_Checked;

        /// <summary>
        /// Filled with the two selectable languages by WindowLoaded; null until that command runs.
        /// </summary>
        ObservableCollection<Language_Item> _Language_Items;
        /// <summary>
        /// Setting this through its property switches the thread culture and reloads the language
        /// resources.
        /// </summary>
        Language_Item _Selected_Language_Item;

        #region Commands
        public System.Windows.Input.ICommand ClickProductMenu { get; set; }
        #endregion


        #region Properties
        public bool Language_Checked
        {
            get { return _Language_Checked; }
            set { _Language_Checked = value; OnPropertyChanged("Language_Checked"); }
        }
        public string Language_Content
        {
            get { return _Language_Content; }
            set { _Language_Content = value; OnPropertyChanged("Language_Content"); }
        }
        public System.Windows.Input.ICommand Open_Product_UC { get; set; }
        public System.Windows.Input.ICommand Open_HomePage_UC { get; set; }
        public System.Windows.Input.ICommand Click_Change_Language { get; set; }
        public System.Windows.Input.ICommand Click_Minimize { get; set; }
        public System.Windows.Input.ICommand Click_Close { get; set; }
        public System.Windows.Input.ICommand Open_Setting_UC { get; set; }
        public System.Windows.Input.ICommand Open_Menu_UC { get; set; }
        public System.Windows.Input.ICommand Open_Order_UC { get; set; }
        public System.Windows.Input.ICommand Open_Customer_UC { get; set; }
        public System.Windows.Input.ICommand Mouse_Move_Window_Command { get; set; }
        public System.Windows.Input.ICommand Click_Maximize { get; set; }
        public System.Windows.Input.ICommand Open_Manager_UC { get; set; }
        public System.Windows.Input.ICommand Open_Employer_UC { get; set; }
        public System.Windows.Input.ICommand Open_Check_Out { get; set; }
        public System.Windows.Input.ICommand Open_Check_List_Output { get; set; }
        public System.Windows.Input.ICommand WindowLoaded { get; set; }



        public ObservableCollection<Language_Item> Language_Items
        {
            get { return _Language_Items; }
            set { _Language_Items = value; OnPropertyChanged("Language_Items");}
        }
        public Language_Item Selected_Language_Item
        {
            get { return _Selected_Language_Item; }
            set { 
                _Selected_Language_Item = value; 
                OnPropertyChanged("Selected_Language_Item");
                // The language is chosen by comparing the display name; any name other than the
                // Vietnamese one selects Korean.
                if (Selected_Language_Item.Language_Name == "Tiếng Việt")
                {
                    // Only CurrentCulture is changed, not CurrentUICulture, and only on the
                    // calling thread.
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("vi-VN");
                }
                else
                {
                    System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ko-KR");
                }
                // Runs after the culture has been replaced, on every assignment, including
                // reselecting the same item.
                App.SetLanguageDictionary(); 
            }
        }
        #endregion
        public ControlBarViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                 // A new collection is created on each load, so the selection bound to the old
                 // list is not carried over.
                 Language_Items = new ObservableCollection<Language_Item>();
                Language_Items.Add(new Language_Item() { Language_Name = "Tiếng Việt" });
                Language_Items.Add(new Language_Item() { Language_Name = "한국어" });
                // An en-US culture is shown as Vietnamese and any other non-Vietnamese culture as
                // Korean. Only the displayed text is set, not Selected_Language_Item, so loading
                // neither changes the culture nor reloads resources.
                if (System.Globalization.CultureInfo.CurrentCulture.ToString() == "en-US" || System.Globalization.CultureInfo.CurrentCulture.ToString() == "vi-VN")
                {
                    Language_Content = "Tiếng Việt";
                }
                else
                {
                    Language_Content = "한국어";
                }
            });
            Open_Product_UC = new RelayCommand<object>((p) =>
            {

                return true;
            }, (p) =>
            {
                // The window is built first only to reach its view model, even on the branch where
                // it is never shown.
                New_Login_Window login = new New_Login_Window();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                // Without a sale identity the product screen goes through login; with one, the
                // main window's view is swapped at once and the login window is never shown.
                if (login_VM.Id_Sale == null)
                {
                    // The same access code 6 is used for the check-out window below; isWindow is
                    // not set on this path.
                    login_VM.Module_Access = 6;
                    UserControlBilliards.ProductUC productUC = new UserControlBilliards.ProductUC();
                    login_VM.Open_Element_Affter_Login_Success = productUC;
                    login.ShowDialog();
                }
                else
                {
                    Window mainWindow = Application.Current.MainWindow;
                    MainViewModels _VM = mainWindow.DataContext as MainViewModels;
                    UserControlBilliards.ProductUC productUC = new ProductUC();
                    _VM.Current_View = productUC;

                }
            });
            Open_Check_Out = new RelayCommand<object>((p) =>
            {

                return true;
            }, (p) =>
            {
                New_Login_Window login = new New_Login_Window();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                // isWindow is true only here, because the element opened after login is the
                // check-out window rather than a user control placed in the main view.
                login_VM.Module_Access = 6;
                // Any exception while building the check-out window or during the modal login is
                // shown in a message box instead of propagating out of the command.
                try
                {
                    CheckOut checkOut = new CheckOut();
                    login_VM.isWindow = true;
                    login_VM.Open_Element_Affter_Login_Success = checkOut;
                    login.ShowDialog();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                }
            });

            Open_Check_List_Output = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                New_Login_Window login = new New_Login_Window();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                // The order list check shares access code 3 with the order screen.
                login_VM.Module_Access = 3;
                CheckListOrdersUC checkListOrdersUC = new CheckListOrdersUC();
                login_VM.isWindow = false;
                login_VM.Open_Element_Affter_Login_Success = checkListOrdersUC;
                login.ShowDialog();
            });
            Open_Employer_UC = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                New_Login_Window login = new New_Login_Window();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                UserControlBilliards.EmployerUC employerUC = new EmployerUC();
                login_VM.isWindow = false;
                login_VM.Module_Access = 0;
                login_VM.Open_Element_Affter_Login_Success = employerUC;
                login.ShowDialog();
            });
            Open_Order_UC = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                New_Login_Window login = new New_Login_Window();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                login_VM.Module_Access = 3;
                UserControlBilliards.OrderUC orderUC = new OrderUC();
                login_VM.isWindow = false;
                login_VM.Open_Element_Affter_Login_Success = orderUC;
                login.ShowDialog();
            });
            Open_HomePage_UC = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                // Navigation to the home page needs no login and assumes the main window's
                // DataContext is a MainViewModels.
                Window mainWindow = Application.Current.MainWindow;
                MainViewModels _VM = mainWindow.DataContext as MainViewModels;
                UserControlBilliards.HomePageUC homePageUC = new HomePageUC();
                _VM.Current_View = homePageUC;
            });
            Open_Manager_UC = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                New_Login_Window login = new New_Login_Window();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                UserControlBilliards.ManagerUC managerUC = new ManagerUC();
                login_VM.isWindow = false;
                login_VM.Module_Access = 7;
                login_VM.Open_Element_Affter_Login_Success = managerUC;
                login.ShowDialog();
            });
            Open_Menu_UC = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                New_Login_Window login = new New_Login_Window();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                login_VM.Module_Access = 2;
                login_VM.isWindow = false;
                UserControlBilliards.MenuUC menuUC = new MenuUC();
                login_VM.Open_Element_Affter_Login_Success = menuUC;
                login.ShowDialog();
            });

            Open_Setting_UC = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                New_Login_Window login = new New_Login_Window();
                LoginWindowViewModels login_VM = login.DataContext as LoginWindowViewModels;
                UserControlBilliards.SettingUC settingUC = new SettingUC();
                login_VM.isWindow = false;
                login_VM.Module_Access = 5;
                login_VM.Open_Element_Affter_Login_Success = settingUC;
                login.ShowDialog();


            });
            Open_Customer_UC = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                Window mainWindow = Application.Current.MainWindow;
                MainViewModels _VM = mainWindow.DataContext as MainViewModels;
                UserControlBilliards.CustomerUC customerUC = new CustomerUC();
                _VM.Current_View = customerUC;
            });
            // The chrome commands stay disabled until the view passes its UserControl, since
            // GetWindowParent starts from it.
            Click_Minimize = new RelayCommand<UserControl>((p) => { if (p == null) return false; return true; },
                (p) =>
                {
                    var window = GetWindowParent(p) as Window;

                    // If the topmost element is not a Window, the cast yields null and the click
                    // does nothing.
                    if (window != null)
                        window.WindowState = WindowState.Minimized;

                });

            Click_Maximize = new ViewModels.RelayCommand<UserControl>((p) => { if (p == null) return false; return true; },
                (p) =>
                {
                    var window = GetWindowParent(p) as Window;

                    if (window != null)
                    {
                        // Any state other than Normal, including Minimized, is restored to Normal.
                        if (window.WindowState == WindowState.Normal)
                            window.WindowState = WindowState.Maximized;
                        else
                            window.WindowState = WindowState.Normal;

                    }


                });
            Mouse_Move_Window_Command = new ViewModels.RelayCommand<UserControl>((p) => { if (p == null) return false; return true; },
                 (p) =>
                 {
                     var window = GetWindowParent(p) as Window;

                     // WPF's DragMove works only while the left mouse button is held, so this
                     // command has to be bound to a left-button mouse event.
                     if (window != null)
                         window.DragMove();
                 });

            Click_Close = new ViewModels.RelayCommand<UserControl>((p) => { if (p == null) return false; return true; },
            (p) =>
            {
                // Ends the whole application, not just the parent window; the control parameter
                // only gates CanExecute.
                Application.Current.Shutdown();
            });
        }
        /// <summary>
        /// Follows FrameworkElement.Parent, the logical tree, up to the element that has no parent.
        /// It returns p itself when p has no parent, and callers cast the result to Window.
        /// </summary>
        FrameworkElement GetWindowParent(UserControl p)
        {
            FrameworkElement win = p;
            while (win.Parent != null)
            {
                win = win.Parent as FrameworkElement;
            }
            return win;
        }
    }
    /// <summary>
    /// One entry of the language picker; the setter of Selected_Language_Item matches it by its
    /// display name.
    /// </summary>
    public class Language_Item
    {
        public string  Language_Name { get; set; }
    }
}
