using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using Billiards_Manage_Software.Model;
using Billiards_Manage_Software.UserControlBilliards.MenuChilds;
using Billiards_Manage_Software.UserControlBilliards.ManagerChilds.ChildManagerBonusError;
using Billiards_Manage_Software.UserControlBilliards.SettingChilds.SettingTypeTableChild;

namespace Billiards_Manage_Software.UserControlBilliards.ManagerChilds
{
    /// <summary>
    /// Interaction logic for TypeErrorBonusUC.xaml
    /// </summary>
    public partial class TypeErrorBonusUC : UserControl
    {
        public TypeErrorBonusUC()
        {
            // Loads the layout whose root element is named TypeErrorBonusUserControl. Element
            // lookups or data loading placed before this call would find nothing.
            InitializeComponent();
        }
    }
}
