using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for ControlBarUC.xaml
    /// </summary>
    public partial class ControlBarUC : UserControl
    {
        public ControlBarUC()
        {
            InitializeComponent();
            this.DataContext = new ControlBarViewModels();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) => (DataContext as ControlBarViewModels).WindowLoaded.Execute(this);

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => (DataContext as ControlBarViewModels).Mouse_Move_Window_Command.Execute(this);
    }
}
