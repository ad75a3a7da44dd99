using Billiards_Manage_Software.ViewModels;
using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for DetailTableNewVersion.xaml
    /// </summary>
    public partial class DetailTableNewVersion : Window
    {
        public DetailTableNewVersion()
        {
            InitializeComponent();
            this.DataContext = new DetailTableNewVersionViewModel();
        }
    }
}
