using Billiards_Manage_Software.ViewModels;
using System;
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
            this.DataContext = new First_LoginViewModels();
        }

        // Without a registration the server accepted, closing this window ends the program.
        private void Window_Closed(object sender, EventArgs e) { if (DialogResult != true) Application.Current.Shutdown(); }
    }
}
