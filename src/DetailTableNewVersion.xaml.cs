using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for DetailTableNewVersion.xaml
    /// </summary>
    public partial class DetailTableNewVersion : Window
    {
        public DetailTableNewVersion()
        {
            InitializeComponent();
            this.DataContext = new DetailTableNewVersionViewModel();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as DetailTableNewVersionViewModel).WindowLoaded.Execute(List_Game_Orders);
        }

        private void Search_Product_TextChanged(object sender, TextChangedEventArgs e)
        {
            (DataContext as DetailTableNewVersionViewModel).Auto_Search_Product.Execute(sender);
        }
    }
}
