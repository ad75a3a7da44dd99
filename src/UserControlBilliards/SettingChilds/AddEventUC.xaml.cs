using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddEventUC.xaml
    /// </summary>
    public partial class AddEventUC : UserControl
    {
        public AddEventUC()
        {
            InitializeComponent();
            this.DataContext = new AddEventViewModels();
        }
    }
}
