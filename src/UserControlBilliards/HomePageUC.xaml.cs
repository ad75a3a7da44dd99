using Billiards_Manage_Software.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.UserControlBilliards
{
    /// <summary>
    /// Interaction logic for HomePageUC.xaml
    /// </summary>
    public partial class HomePageUC : UserControl
    {
        // Every home page shown shares one view model: its game timers and serial ports outlive
        // the page, and WindowLoaded stops its own timers before it restores the games, so a page
        // shown again neither times a game twice nor finds the ports held by another.
        static HomePageViewModels Home_Page_VM;

        public HomePageUC()
        {
            InitializeComponent();
            this.DataContext = Home_Page_VM ?? (Home_Page_VM = new HomePageViewModels());
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ((HomePageViewModels)DataContext).WindowLoaded.Execute(null);
        }
    }
}
