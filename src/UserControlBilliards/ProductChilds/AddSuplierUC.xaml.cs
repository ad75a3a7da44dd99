/*
 * Gives each control a new AddSuplierViewModels and runs its WindowLoaded command, with a null
 * parameter, whenever the control loads.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.ProductChilds
{
    /// <summary>
    /// Interaction logic for AddSuplierUC.xaml
    /// </summary>
    public partial class AddSuplierUC : UserControl
    {
        public AddSuplierUC()
        {
            InitializeComponent();
            this.DataContext = new AddSuplierViewModels();
        }

        /// <summary>
        /// DataContext must still be that view model here.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => (DataContext as AddSuplierViewModels).WindowLoaded.Execute(null);
    }
}
