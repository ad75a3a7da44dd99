/*
 * A WPF user control that attaches a fresh view model as its data context and hands all startup
 * work to that view model's load command once the control is loaded.
 */
using Billiards_Manage_Software.ViewModels.ManagerChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.ManagerChilds
{
    /// <summary>
    /// Interaction logic for AddErrorBonusUC.xaml
    /// </summary>
    public partial class AddErrorBonusUC : UserControl
    {
        public AddErrorBonusUC()
        {
            InitializeComponent();
            this.DataContext = new AddErrorBonusViewModels();
        }

        /// <summary>
        /// The cast yields null, and this line throws, if DataContext is replaced with another
        /// type.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) { (this.DataContext as AddErrorBonusViewModels).WindowLoaded.Execute(null); }
    }
}
