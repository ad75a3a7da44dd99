namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// The registration of this installation, stored once the licence server accepts it; an empty table opens the first-run registration.
    /// </summary>
    public class Server_Accounts : BaseViewModels
    {
        private int? _Account_Active;
        private string _Reg_Start;
        private string _Reg_End;
        private string _Device_Id;
        public int Id { get; set; }
        public int? Account_Active
        {
            get => _Account_Active;
            set
            {
                _Account_Active = value;
                OnPropertyChanged(nameof(Account_Active));
            }
        }
        public string Reg_Start
        {
            get => _Reg_Start;
            set
            {
                _Reg_Start = value;
                OnPropertyChanged(nameof(Reg_Start));
            }
        }
        public string Reg_End
        {
            get => _Reg_End;
            set
            {
                _Reg_End = value;
                OnPropertyChanged(nameof(Reg_End));
            }
        }
        public string Device_Id
        {
            get => _Device_Id;
            set
            {
                _Device_Id = value;
                OnPropertyChanged(nameof(Device_Id));
            }
        }
    }
}
