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
    }
}
