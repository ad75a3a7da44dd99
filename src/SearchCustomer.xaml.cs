using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for SearchCustomer.xaml
    /// </summary>
    public partial class SearchCustomer : Window
    {
        public SearchCustomer()
        {
            InitializeComponent();
            this.DataContext = new SearchCustomerViewModels();
        }

        private void Search_Customer_TextChanged(object sender, TextChangedEventArgs e)
        {
            (DataContext as SearchCustomerViewModels).Auto_Search_Customer.Execute(sender);
        }
    }
}
