using System.Net.NetworkInformation;
using Billiards_Manage_Software.ViewModels.MenuChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.MenuChilds
{
    /// <summary>
    /// Interaction logic for AddProductUC.xaml
    /// </summary>
    public partial class AddProductUC : UserControl
    {
        public AddProductUC()
        {
            // Assigns LocaleCombo, Category and Search_Key. Any code that reads or fills them must
            // come after this line.
            InitializeComponent();
            this.DataContext = new AddProductViewModels();
        }

        private AddProductViewModels VM => DataContext as AddProductViewModels;

        private void UserControl_Loaded(object sender, RoutedEventArgs e) => VM.WindowLoaded.Execute(null);

        // With an empty box, CanExecute reloads the whole list itself and Execute is skipped.
        private void Search_Key_TextChanged(object sender, TextChangedEventArgs e) { if (VM.Auto_Search_Product.CanExecute(null)) VM.Auto_Search_Product.Execute(null); }
    }
}
