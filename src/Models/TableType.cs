namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// A type of table, named in two languages; its time-band prices are the Table_Detail_Prices rows whose Id_Table is this Id.
    /// </summary>
    public class TableType : BaseViewModels
    {
        private string _Vn_Table_Name;
        private string _Kr_Table_Name;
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
    }
}
