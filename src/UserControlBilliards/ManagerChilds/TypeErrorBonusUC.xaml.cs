/*
 * Binds its XAML to a newly created view model and defers startup work to that view model's load
 * command, which runs with a null parameter when the control loads.
 */
using System.Data.Entity;
using Billiards_Manage_Software.ViewModels.ManagerChildViewModels;
using System.Windows;
using System.Windows.Controls;
using Billiards_Manage_Software.UserControlBilliards.MenuChilds;

namespace Billiards_Manage_Software.UserControlBilliards.ManagerChilds
{
    /// <summary>
    /// Interaction logic for TypeErrorBonusUC.xaml
    /// </summary>
    public partial class TypeErrorBonusUC : UserControl
    {
        public TypeErrorBonusUC()
        {
            InitializeComponent();
            this.DataContext = new TypeErrorBonusViewModels();
        }

        /// <summary>
        /// Loaded comes after the constructor, so the context is set by now; a DataContext of
        /// another type makes the cast null and this throws.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) { (this.DataContext as TypeErrorBonusViewModels).WindowLoaded.Execute(null); }
    }
}
