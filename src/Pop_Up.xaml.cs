using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for Pop_Up.xaml. Its opener sets the DataContext to a Pop_Up_ViewModels
    /// built with the table's id.
    /// </summary>
    public partial class Pop_Up : Window
    {
        public Pop_Up()
        {
            InitializeComponent();
        }
    }
}
