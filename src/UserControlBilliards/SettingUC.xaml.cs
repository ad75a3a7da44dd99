/*
 * Holds a new SettingViewModels per control and runs its WindowLoaded command with a null
 * parameter when the control loads.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for SettingUC.xaml
    /// </summary>
    public partial class SettingUC : UserControl
    {
        public SettingUC()
        {
            InitializeComponent();
            // One per SettingUC, so no state is shared between instances.
            this.DataContext = new SettingViewModels();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as SettingViewModels).WindowLoaded.Execute(null);
        }
    }
}
