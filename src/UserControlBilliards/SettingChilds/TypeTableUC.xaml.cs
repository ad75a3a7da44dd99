/*
 * Backs the table-type settings view: it attaches a new view model after building the XAML and, on
 * load, runs that view model's load command with no parameter.
 */
using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards.SettingChilds
{
    /// <summary>
    /// Interaction logic for TypeTableUC.xaml
    /// </summary>
    public partial class TypeTableUC : UserControl
    {
        public TypeTableUC()
        {
            InitializeComponent();
            this.DataContext = new TypeTableViewModels();
        }

        /// <summary>
        /// The cast gives null and the call throws if DataContext has been swapped for another
        /// type.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as TypeTableViewModels).WindowLoaded.Execute(null);
        }
    }
}
