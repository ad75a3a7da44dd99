namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// The COM ports of the relay board and the clock board, stored as "COMx-1;COMy-2".
    /// </summary>
    public class Setting_Coms : BaseViewModels
    {
        private string _Setting_Com;
        public int Id { get; set; }
        public string Setting_Com
        {
            get => _Setting_Com;
            set
            {
                _Setting_Com = value;
                OnPropertyChanged(nameof(Setting_Com));
            }
        }
    }
}
