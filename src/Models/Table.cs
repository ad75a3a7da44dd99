namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// A billiards table: names in two languages, its type, price per minute, active flag (0/1), tile colour and the relay (Mobile_Mac, sent on start) and clock (Table_Mac, sent on stop) commands.
    /// </summary>
    public class Table : BaseViewModels
    {
        private string _Vn_Table_Name;
        private string _Kr_Table_Name;
        private int? _Id_Table_Type;
        private int? _Table_Price;
        private byte? _Active;
        private string _Background_Color;
        private string _Mobile_Mac;
        private string _Table_Mac;
        public int Id { get; set; }
        public string Vn_Table_Name
        {
            get => _Vn_Table_Name;
            set
            {
                _Vn_Table_Name = value;
                OnPropertyChanged(nameof(Vn_Table_Name));
            }
        }
        public string Kr_Table_Name
        {
            get => _Kr_Table_Name;
            set
            {
                _Kr_Table_Name = value;
                OnPropertyChanged(nameof(Kr_Table_Name));
            }
        }
        public int? Id_Table_Type
        {
            get => _Id_Table_Type;
            set
            {
                _Id_Table_Type = value;
                OnPropertyChanged(nameof(Id_Table_Type));
            }
        }
        public int? Table_Price
        {
            get => _Table_Price;
            set
            {
                _Table_Price = value;
                OnPropertyChanged(nameof(Table_Price));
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
        public string Background_Color
        {
            get => _Background_Color;
            set
            {
                _Background_Color = value;
                OnPropertyChanged(nameof(Background_Color));
            }
        }
        public string Mobile_Mac
        {
            get => _Mobile_Mac;
            set
            {
                _Mobile_Mac = value;
                OnPropertyChanged(nameof(Mobile_Mac));
            }
        }
        public string Table_Mac
        {
            get => _Table_Mac;
            set
            {
                _Table_Mac = value;
                OnPropertyChanged(nameof(Table_Mac));
            }
        }
    }
}
