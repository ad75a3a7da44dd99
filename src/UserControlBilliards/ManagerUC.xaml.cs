using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for ManagerUC.xaml
    /// </summary>
    public partial class ManagerUC : UserControl
    {
        public ManagerUC()
        {
            InitializeComponent();
        }
    }
}
