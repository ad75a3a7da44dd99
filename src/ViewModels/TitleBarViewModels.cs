/*
 * Shows a title taken from the Tag of the user control passed to WinndowLoaded. Title_Content
 * raises a change notification so the bound text updates.
 */
namespace Billiards_Manage_Software.ViewModels
{
    public class TitleBarViewModels : BaseViewModels
    {
        private string _Title_Content;
        public string Title_Content
        {
            get
            {
                return _Title_Content;
            }

            set
            {
                _Title_Content = value;
                OnPropertyChanged("Title_Content");
            }
        }

        public System.Windows.Input.ICommand WinndowLoaded { get; set; }

        public TitleBarViewModels()
        {
            // Disabled when no control is passed. A null Tag makes ToString throw, and the catch
            // then sets an empty title.
            WinndowLoaded = new RelayCommand<System.Windows.Controls.UserControl>((p) => { if (p == null) { return false; } return true; }, (p) => {
                try
                {
                    Title_Content = p.Tag.ToString();
                }
                catch
                {
                    Title_Content = "";
                }
               
            });
        }

    }
}
