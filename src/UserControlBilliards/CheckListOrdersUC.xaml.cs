using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for CheckListOrdersUC.xaml
    /// </summary>
    public partial class CheckListOrdersUC : UserControl
    {
        public CheckListOrdersUC()
        {
            InitializeComponent();
        }
    }
}
