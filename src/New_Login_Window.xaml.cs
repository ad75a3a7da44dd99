using Billiards_Manage_Software.ViewModels;
using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for New_Login_Window.xaml
    /// </summary>
    public partial class New_Login_Window : Window
    {
        public New_Login_Window()
        {
            InitializeComponent();
            this.DataContext = new LoginWindowViewModels();
        }
    }
}
