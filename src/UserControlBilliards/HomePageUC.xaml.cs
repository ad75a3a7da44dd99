using Billiards_Manage_Software.ViewModels;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for HomePageUC.xaml
    /// </summary>
    public partial class HomePageUC : UserControl
    {
        public HomePageUC()
        {
            InitializeComponent();
            this.DataContext = new HomePageViewModels();
        }
    }
}
