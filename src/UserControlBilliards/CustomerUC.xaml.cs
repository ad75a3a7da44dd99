using Billiards_Manage_Software.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for CustomerUC.xaml
    /// </summary>
    public partial class CustomerUC : UserControl
    {
        public CustomerUC()
        {
            InitializeComponent();
            this.DataContext = new CustomerViewModels();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) { (this.DataContext as CustomerViewModels).Windowloaded.Execute(null); }

        // An empty box fails CanExecute, which reloads the full list; a key runs the search.
        private void Search_TextChanged(object sender, TextChangedEventArgs e) { ICommand c = (this.DataContext as CustomerViewModels).Auto_Search_Customer; if (c.CanExecute(null)) c.Execute(null); }

        /// <summary>
        /// Runs when the one-second Loaded animation ends: the progress ring is hidden and only
        /// then is the content grid shown.
        /// </summary>
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            DeterminateCircularProgress.Visibility = Visibility.Hidden;
            Grid_Content.Visibility = Visibility.Visible;
        }
    }
}
