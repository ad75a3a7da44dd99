using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddRoleUC.xaml
    /// </summary>
    public partial class AddRoleUC : UserControl
    {
        public AddRoleUC()
        {
            InitializeComponent();
            this.DataContext = new AddRoleViewModels();
        }
    }
}
