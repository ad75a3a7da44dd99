/*
 * Owns a new AddComViewModels as DataContext and runs its WindowLoaded command, with a null
 * parameter, each time the control loads.
 */
using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddCom.xaml
    /// </summary>
    public partial class AddCom : UserControl
    {
        public AddCom()
        {
            InitializeComponent();
            // Assigned after InitializeComponent, so it wins over any DataContext set in markup.
            this.DataContext = new AddComViewModels();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as AddComViewModels).WindowLoaded.Execute(null);
        }
    }
}
