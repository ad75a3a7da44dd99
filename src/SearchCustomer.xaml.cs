using Billiards_Manage_Software.ViewModels;
using System.Windows;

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
    }
}
