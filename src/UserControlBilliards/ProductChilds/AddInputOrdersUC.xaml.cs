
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
            // Builds the layout and assigns LocaleCombo. Any code that fills or reads the combo
            // box belongs after this call.
            InitializeComponent();
            this.DataContext = new AddInputOrderViewModels();
        }
    }
}
