/*
 * Gives each control its own EmployerViewModels and, when loaded, has it rebuild the numbered
 * check-out history from the database.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows;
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
            this.DataContext = new EmployerViewModels();
        }

        /// <summary>
        /// The command ignores its parameter, so null is passed.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) { (this.DataContext as EmployerViewModels).WindowLoaded.Execute(null); }
    }
}
