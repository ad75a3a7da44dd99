/*
 * Binds each control to a fresh AddFixedCostViewModels and fires its WindowLoaded command with
 * null whenever the control loads.
 */
using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddFixedCostUC.xaml
    /// </summary>
    public partial class AddFixedCostUC : UserControl
    {
        public AddFixedCostUC()
        {
            InitializeComponent();
            this.DataContext = new AddFixedCostViewModels();
        }

        /// <summary>
        /// Runs on every load, including a reload after the control re-enters the visual tree.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as AddFixedCostViewModels).WindowLoaded.Execute(null);
        }
    }
}
