/*
 * Sets a new AddTableViewModels as each control's DataContext and runs its WindowLoaded command,
 * passing null, when the control loads.
 */
using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddTableUC.xaml
    /// </summary>
    public partial class AddTableUC : UserControl
    {
        public AddTableUC()
        {
            InitializeComponent();
            this.DataContext = new AddTableViewModels();
        }

        /// <summary>
        /// Expects DataContext to be unchanged since the constructor.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as AddTableViewModels).WindowLoaded.Execute(null);
        }
    }
}
