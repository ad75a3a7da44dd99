/*
 * Gives each control a new OrderViewModels, unlike the shared home page one, and runs its
 * WindowLoaded command when the control loads.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for OrderUC.xaml
    /// </summary>
    public partial class OrderUC : UserControl
    {
        public OrderUC()
        {
            InitializeComponent();
            // Set after InitializeComponent, so it replaces any DataContext the markup assigns.
            this.DataContext = new OrderViewModels();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as OrderViewModels).WindowLoaded.Execute(null);
        }
    }
}
