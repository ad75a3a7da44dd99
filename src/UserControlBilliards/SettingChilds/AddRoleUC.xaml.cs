/*
 * Every AddRoleUC gets its own AddRoleViewModels as DataContext; loading the control runs that
 * model's WindowLoaded command with a null parameter.
 */
using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddRoleUC.xaml
    /// </summary>
    public partial class AddRoleUC : UserControl
    {
        public AddRoleUC()
        {
            InitializeComponent();
            // After InitializeComponent, so this overrides any DataContext from markup.
            this.DataContext = new AddRoleViewModels();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as AddRoleViewModels).WindowLoaded.Execute(null);
        }
    }
}
