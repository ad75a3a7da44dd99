/*
 * Pairs each control with a fresh ProductViewModels and runs that model's WindowLoaded command
 * with no argument when the control loads.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for ProductUC.xaml
    /// </summary>
    public partial class ProductUC : UserControl
    {
        public ProductUC()
        {
            InitializeComponent();
            // Nothing is shared between two ProductUC controls.
            this.DataContext = new ProductViewModels();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) => (DataContext as ProductViewModels).WindowLoaded.Execute(null);
    }
}
