using Billiards_Manage_Software.ViewModels;
using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for MinusQuantity.xaml
    /// </summary>
    public partial class MinusQuantity : Window
    {
        public MinusQuantity()
        {
            InitializeComponent();
            this.DataContext = new MinusQuantityViewModels();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as MinusQuantityViewModels).WindowLoaded.Execute(this);
        }
    }
}
