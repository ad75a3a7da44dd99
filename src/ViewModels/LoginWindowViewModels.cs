using System.Windows;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// Login state of New_Login_Window and LoginWindow. Callers build a new window each time only
    /// to read or set these, so every value is kept in a static field and shared by all instances.
    /// </summary>
    class LoginWindowViewModels : BaseViewModels
    {
        static int _Module_Access;
        static bool _isWindow;
        static FrameworkElement _Open_Element_Affter_Login_Success;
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
    }
}
