/*
 * Creates an AddEventViewModels per control and, when the control loads, executes its WindowLoaded
 * command without a parameter.
 */
using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddEventUC.xaml
    /// </summary>
    public partial class AddEventUC : UserControl
    {
        public AddEventUC()
        {
            InitializeComponent();
            this.DataContext = new AddEventViewModels();
        }

        /// <summary>
        /// The call needs DataContext to still be the constructor's view model.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as AddEventViewModels).WindowLoaded.Execute(null);
        }
    }
}
