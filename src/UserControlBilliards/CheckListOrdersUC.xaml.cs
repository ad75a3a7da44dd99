using Billiards_Manage_Software.ViewModels;
using System.Windows;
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
            this.DataContext = new CheckListOrdersViewModels();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as CheckListOrdersViewModels).WindowLoaded.Execute(null);
        }
    }
}
