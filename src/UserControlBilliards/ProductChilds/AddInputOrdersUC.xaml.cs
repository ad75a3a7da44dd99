
/*
 * Code-behind for the input-order form: it creates the view model, starts it on load, and passes
 * each edit in the supplier, product and total boxes to that view model's search or total
 * commands.
 */
using System.Net.NetworkInformation;
using Billiards_Manage_Software.ViewModels.ProductChildViewModels;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Billiards_Manage_Software.UserControlBilliards.ProductChilds
{
    /// <summary>
    /// Interaction logic for AddInputOrdersUC.xaml
    /// </summary>
    public partial class AddInputOrdersUC : UserControl
    {
        public AddInputOrdersUC()
        {
            InitializeComponent();
            this.DataContext = new AddInputOrderViewModels();
        }

        private AddInputOrderViewModels VM => DataContext as AddInputOrderViewModels;

        // WindowLoaded takes a Window; from a user control there is none to pass.
        private void UserControl_Loaded(object sender, RoutedEventArgs e) => VM.WindowLoaded.Execute(null);

        /// <summary>
        /// Runs on every text change; the search command's own CanExecute decides whether a search
        /// runs for the current text.
        /// </summary>
        private void Supplier_TextChanged(object sender, TextChangedEventArgs e) { if (VM.Auto_Search_Supplier.CanExecute(null)) VM.Auto_Search_Supplier.Execute(null); }

        /// <summary>
        /// Follows the same pattern as the supplier box, using the product search command.
        /// </summary>
        private void Product_TextChanged(object sender, TextChangedEventArgs e) { if (VM.Auto_Search_Product.CanExecute(null)) VM.Auto_Search_Product.Execute(null); }

        /// <summary>
        /// Unlike the two searches, the total is recomputed on every change with no CanExecute
        /// check first.
        /// </summary>
        private void Total_TextChanged(object sender, TextChangedEventArgs e) => VM.Auto_Caculate_Total.Execute(null);
    }
}
