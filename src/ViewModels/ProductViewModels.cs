/*
 * Switches the product screen's content area between three forms for units, input orders and
 * suppliers. Each command builds a new control and assigns it to Current_View, whose setter raises
 * a change notification so the bound view redraws. WindowLoaded and Open_Add_Unit both show the
 * unit form, so that form is the first page. Every command can always run and ignores its
 * parameter.
 */
using Billiards_Manage_Software.UserControlBilliards;
using Billiards_Manage_Software.UserControlBilliards.ProductChilds;
using System.Windows;

namespace Billiards_Manage_Software.ViewModels
{
    class ProductViewModels : BaseViewModels
    {
        private FrameworkElement _Current_View;

        public System.Windows.Input.ICommand Complete_Loading { get; set; }
        public System.Windows.Input.ICommand WindowLoaded { get; set; }

        public System.Windows.Input.ICommand Open_Add_Unit { get; set; }
        public System.Windows.Input.ICommand Open_Add_Input_Order { get; set;}
        public System.Windows.Input.ICommand Open_Add_Suplier { get; set; }

        /// <summary>
        /// Each command assigns a newly built control, so going back to a page shows a new instance
        /// rather than the earlier one.
        /// </summary>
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

        public ProductViewModels()
        {
            // Runs when the window loads. It does the same work as Open_Add_Unit.
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                AddUnitUC s = new AddUnitUC();
                Current_View = s;

            });
            Open_Add_Unit = new RelayCommand<object>((p)=>{ return true; },(p)=>
            {
                AddUnitUC s = new AddUnitUC();
                Current_View = s;

            });

            Open_Add_Input_Order = new RelayCommand<object>((p)=> { return true; },(p)=> {
                AddInputOrdersUC s = new AddInputOrdersUC();
                Current_View = s;
            });

            Open_Add_Suplier = new RelayCommand<object>((p) => { return true;},(p)=> {
                AddSuplierUC s = new AddSuplierUC();
                Current_View = s;
            });
        }

    }
}
