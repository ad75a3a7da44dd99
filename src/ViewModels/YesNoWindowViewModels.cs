/*
 * Backs a yes/no dialog. WindowLoaded resets isOk to false, Ok sets it to true and Cancel to
 * false, and both close the window passed to them. After the dialog closes, the caller reads isOk
 * to learn the answer. Closing the window any other way leaves the value set on load.
 */
using System.Windows;

namespace Billiards_Manage_Software.ViewModels
{
    class YesNoWindowViewModels : BaseViewModels
    {
        /// <summary>
        /// These backing fields are public, so writing them directly skips the change notification
        /// that the properties raise.
        /// </summary>
        public string _Yes_No_Note;
        public bool _isOk;
        public System.Windows.Input.ICommand Ok { get; set; }
        public System.Windows.Input.ICommand Cancel { get; set; }
        public System.Windows.Input.ICommand WindowLoaded { get; set; }

        public string Yes_No_Note
        {
            get
            {
                return _Yes_No_Note;
            }

            set
            {
                _Yes_No_Note = value;
                OnPropertyChanged("Yes_No_Note");
            }
        }

        public bool isOk
        {
            get
            {
                return _isOk;
            }

            set
            {
                _isOk = value;
                OnPropertyChanged("isOk");
            }
        }

        public YesNoWindowViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) => {
                isOk = false;
            
            });
            // Disabled when no window is passed. isOk is set before Close so the answer is already
            // in place when the dialog returns.
            Ok = new RelayCommand<Window>((p) => { if (p == null) { return false; } return true; },(p)=> {
                isOk = true;
                p.Close();
              
            });


            Cancel = new RelayCommand<Window>((p) => { if (p == null) { return false; } return true; }, (p) => {
                isOk = false;
                p.Close();
            
            });
        }


    }
}
