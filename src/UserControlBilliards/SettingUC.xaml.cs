using Billiards_Manage_Software.ViewModels;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for SettingUC.xaml
    /// </summary>
    public partial class SettingUC : UserControl
    {
        public SettingUC()
        {
            InitializeComponent();
            this.DataContext = new SettingViewModels();
        }
    }
}
