/*
 * Each control builds its own AddUnitViewModels as DataContext and runs that model's WindowLoaded
 * command, passing null, once loaded.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.ProductChilds
{
    /// <summary>
    /// Interaction logic for AddUnitUC.xaml
    /// </summary>
    public partial class AddUnitUC : UserControl
    {
        public AddUnitUC()
        {
            InitializeComponent();
            this.DataContext = new AddUnitViewModels();
        }

        /// <summary>
        /// Loaded can fire again when the control is shown again, running the command again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => (DataContext as AddUnitViewModels).WindowLoaded.Execute(null);
    }
}
