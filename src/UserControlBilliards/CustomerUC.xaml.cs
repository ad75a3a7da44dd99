using Billiards_Manage_Software.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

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
