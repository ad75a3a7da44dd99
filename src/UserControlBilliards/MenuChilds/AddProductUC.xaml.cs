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
    }
}
