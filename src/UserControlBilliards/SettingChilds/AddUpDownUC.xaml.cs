/*
 * A settings control that gives its XAML a new view model as data context in the constructor, then
 * triggers that view model's load command with a null argument when the control is loaded.
 */
using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddUpDownUC.xaml
    /// </summary>
    public partial class AddUpDownUC : UserControl
    {
        public AddUpDownUC()
        {
            InitializeComponent();
            this.DataContext = new AddUpDownViewModels();
        }

        /// <summary>
        /// DataContext must still be that view model here, or the cast gives null and the call
        /// throws.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as AddUpDownViewModels).WindowLoaded.Execute(null);
        }
    }
}
