/*
 * Wraps a single text value, Timer_Table_Count, whose setter stores it and calls the inherited
 * OnPropertyChanged with its name, even when the value is unchanged.
 */
using Billiards_Manage_Software.ViewModels;
using System.Windows.Threading;

namespace Billiards_Manage_Software.Models
{
    class Cus_Timer_Table : BaseViewModels
    {
        private string _Timer_Table_Count;
        public string Timer_Table_Count
        {
            get => _Timer_Table_Count;
            set
            {
                _Timer_Table_Count = value;
                OnPropertyChanged(nameof(Timer_Table_Count));
            }
        }
    }
}
