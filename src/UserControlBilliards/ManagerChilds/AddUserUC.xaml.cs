/*
 * Shows the add-user view: the constructor builds the XAML tree and attaches a new view model, and
 * the Loaded handler passes control to that view model's load command.
 */
using System.Net.NetworkInformation;
using Billiards_Manage_Software.ViewModels.ManagerChildViewModels;
using System.Windows;
using System.Windows.Controls;
namespace Billiards_Manage_Software.UserControlBilliards.ManagerChilds
{
    /// <summary>
    /// Interaction logic for AddUserUC.xaml
    /// </summary>
    public partial class AddUserUC : UserControl
    {
        public AddUserUC()
        {
            InitializeComponent();
            this.DataContext = new AddUserViewModels();
        }

        /// <summary>
        /// Relies on DataContext still holding that view model, or the cast gives null and this
        /// throws.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) { (this.DataContext as AddUserViewModels).WindowLoaded.Execute(null); }
    }
}
