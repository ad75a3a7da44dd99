using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Billiards_Manage_Software.Models;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// Login gate of New_Login_Window. The opener sets Module_Access, isWindow and
    /// Open_Element_Affter_Login_Success on the window's own view model. Who logged in (Id_Login,
    /// Name_Login) and the staff of the sales shift (Id_Sale, Name_Sale) are read through a new
    /// LoginWindow or New_Login_Window each time, so those are kept in static fields shared by all instances.
    /// </summary>
    class LoginWindowViewModels : BaseViewModels
    {
        int _Module_Access;
        bool _isWindow;
        FrameworkElement _Open_Element_Affter_Login_Success;
        string _Account;
        static int? _Id_Sale;
        static string _Name_Sale;
        static int? _Id_Login;
        static string _Name_Login;

        public int Module_Access
        {
            get { return _Module_Access; }
            set { _Module_Access = value; OnPropertyChanged("Module_Access"); }
        }
        public bool isWindow
        {
            get { return _isWindow; }
            set { _isWindow = value; OnPropertyChanged("isWindow"); }
        }
        public FrameworkElement Open_Element_Affter_Login_Success
        {
            get { return _Open_Element_Affter_Login_Success; }
            set { _Open_Element_Affter_Login_Success = value; OnPropertyChanged("Open_Element_Affter_Login_Success"); }
        }
        public string Account
        {
            get { return _Account; }
            set { _Account = value; OnPropertyChanged("Account"); }
        }
        public int? Id_Sale
        {
            get { return _Id_Sale; }
            set { _Id_Sale = value; OnPropertyChanged("Id_Sale"); }
        }
        public string Name_Sale
        {
            get { return _Name_Sale; }
            set { _Name_Sale = value; OnPropertyChanged("Name_Sale"); }
        }
        public int? Id_Login
        {
            get { return _Id_Login; }
            set { _Id_Login = value; OnPropertyChanged("Id_Login"); }
        }
        public string Name_Login
        {
            get { return _Name_Login; }
            set { _Name_Login = value; OnPropertyChanged("Name_Login"); }
        }

        public System.Windows.Input.ICommand Login_Command { get; set; }

        public LoginWindowViewModels()
        {
            Login_Command = new RelayCommand<object>((p) =>
            {
                if (p == null || string.IsNullOrEmpty(Account) || string.IsNullOrEmpty((p as PasswordBox).Password)) return false;
                return true;
            }, (p) =>
            {
                string error = Check_Login((p as PasswordBox).Password);
                if (error != null)
                {
                    MessageBox.Show(Application.Current.FindResource(error).ToString());
                    return;
                }
                Window login = Window.GetWindow(p as PasswordBox);
                if (isWindow)
                {
                    (Open_Element_Affter_Login_Success as Window).ShowDialog();
                }
                else
                {
                    (Application.Current.MainWindow.DataContext as MainViewModels).Current_View = Open_Element_Affter_Login_Success;
                }
                login.Close();
            });
        }
        /// <summary>
        /// Checks the account and password against Users and Module_Access against the modules of
        /// the user's role (a list such as "1,3,"). Module 0 (Employer) names no module: any valid
        /// account may open it. A login for module 6 (Sale) starts a sales shift: Id_Sale and
        /// Name_Sale are kept until CheckOut clears them. Returns null on success, else the
        /// resource key of the message.
        /// </summary>
        public string Check_Login(string Password)
        {
            User user = DataProvider.Ins.Data.Users.Where(c => c.Account == Account && c.Password == Password).SingleOrDefault();
            if (user == null) return "Login_Wrong_Password";
            if (Module_Access != 0)
            {
                int? role = user.Role;
                UserRole userRole = DataProvider.Ins.Data.UserRoles.Where(c => c.Id == role).SingleOrDefault();
                if (userRole == null || userRole.Module_Access == null || !userRole.Module_Access.Split(',').Contains(Module_Access.ToString())) return "Login_No_Access";
            }
            Id_Login = user.Id;
            Name_Login = user.Real_Name;
            if (Module_Access == 6)
            {
                Id_Sale = user.Id;
                Name_Sale = user.Real_Name;
            }
            return null;
        }
    }
}
