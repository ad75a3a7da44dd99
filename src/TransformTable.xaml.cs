using Billiards_Manage_Software.ViewModels;
using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for TransformTable.xaml
    /// </summary>
    public partial class TransformTable : Window
    {
        public TransformTable()
        {
            InitializeComponent();
            this.DataContext = new TransformTableViewModels();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as TransformTableViewModels).WindowLoaded.Execute(this);
        }
    }
}
