using Billiards_Manage_Software.ViewModels;
using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for AddDetailTablePrice.xaml
    /// </summary>
    public partial class AddDetailTablePrice : Window
    {
        public AddDetailTablePrice()
        {
            InitializeComponent();
            this.DataContext = new AddDetailTablePriceWinDowViewModels();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as AddDetailTablePriceWinDowViewModels).WindowLoaded.Execute(null);
        }
    }
}
