/*
 * Holds one Module_Access row; only Module_Name calls the inherited OnPropertyChanged when set,
 * while Id is a plain auto property.
 */
namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    public class Module_Access : BaseViewModels
    {
        private string _Module_Name;
        public int Id { get; set; }
        public string Module_Name
        {
            get => _Module_Name;
            set
            {
                _Module_Name = value;
                OnPropertyChanged(nameof(Module_Name));
            }
        }
    }
}
