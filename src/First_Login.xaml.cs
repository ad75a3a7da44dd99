using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for First_Login.xaml
    /// </summary>
    public partial class First_Login : Window
    {
        public First_Login()
        {
            InitializeComponent();
        }
    }
}
