namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// A unit of sale (bottle, can, ...); products keep the unit's name as text.
    /// </summary>
    public class Unit_Product : BaseViewModels
    {
        private string _Unit_Name;
        public int Id { get; set; }
        public string Unit_Name
        {
            get => _Unit_Name;
            set
            {
                _Unit_Name = value;
                OnPropertyChanged(nameof(Unit_Name));
            }
        }
    }
}
