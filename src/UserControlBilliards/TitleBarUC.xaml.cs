/*
 * Gives each control a new TitleBarViewModels and, on load, runs its WinndowLoaded command with
 * the control itself as the parameter.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for TitleBarUC.xaml
    /// </summary>
    public partial class TitleBarUC : UserControl
    {
        public TitleBarUC()
        {
            InitializeComponent();
            this.DataContext = new TitleBarViewModels();
        }

        /// <summary>
        /// Unlike the other controls, the command receives this control rather than null.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => (DataContext as TitleBarViewModels).WinndowLoaded.Execute(this);
    }
}
