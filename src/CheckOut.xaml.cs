using Billiards_Manage_Software.ViewModels;
using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for CheckOut.xaml
    /// </summary>
    public partial class CheckOut : Window
    {
        public CheckOut()
        {
            InitializeComponent();
            this.DataContext = new CheckOutViewModels();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) => (DataContext as CheckOutViewModels).WindowLoaded.Execute(this);
    }
}
