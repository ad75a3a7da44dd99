namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// A role and the modules it may open, as a list such as "1,3,"; a null Active marks a built-in role.
    /// </summary>
    public class UserRole : BaseViewModels
    {
        private string _Role_Name;
        private string _Module_Access;
        private byte? _Active;
        public int Id { get; set; }
        public string Role_Name
        {
            get => _Role_Name;
            set
            {
                _Role_Name = value;
                OnPropertyChanged(nameof(Role_Name));
            }
        }
        public string Module_Access
        {
            get => _Module_Access;
            set
            {
                _Module_Access = value;
                OnPropertyChanged(nameof(Module_Access));
            }
        }
        public byte? Active
        {
            get => _Active;
            set
            {
                _Active = value;
                OnPropertyChanged(nameof(Active));
            }
        }
    }
}
