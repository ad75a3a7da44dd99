using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for AddCom.xaml
    /// </summary>
    public partial class AddCom : UserControl
    {
        public AddCom()
        {
            InitializeComponent();
            this.DataContext = new AddComViewModels();
        }
    }
}
