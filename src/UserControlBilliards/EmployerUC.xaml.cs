using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for EmployerUC.xaml
    /// </summary>
    public partial class EmployerUC : UserControl
    {
        public EmployerUC()
        {
            InitializeComponent();
        }
    }
}
