/*
 * A WPF control for adding product categories that creates its own view model and, when loaded,
 * runs that view model's load command with no argument.
 */
using Billiards_Manage_Software.ViewModels.MenuChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.MenuChilds
{
    /// <summary>
    /// Interaction logic for AddProductCategoryUC.xaml
    /// </summary>
    public partial class AddProductCategoryUC : UserControl
    {
        public AddProductCategoryUC()
        {
            InitializeComponent();
            this.DataContext = new AddProductCategoryViewModels();
        }

        /// <summary>
        /// Fails with a null reference if DataContext no longer holds that view model type.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => (DataContext as AddProductCategoryViewModels).WindowLoaded.Execute(null);
    }
}
