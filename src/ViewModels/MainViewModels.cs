using System.Windows;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// View model of MainWindow: Current_View is the page shown in its content area.
    /// </summary>
    class MainViewModels : BaseViewModels
    {
        private FrameworkElement _Current_View;

        public FrameworkElement Current_View
        {
            get
            {
                return _Current_View;
            }

            set
            {
                _Current_View = value;
                OnPropertyChanged("Current_View");
            }
        }
    }
}
