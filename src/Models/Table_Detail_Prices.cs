namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    /// <summary>
    /// A time band of a table type (Id_Table holds the TableType Id) and its price rule for that band.
    /// </summary>
    public class Table_Detail_Prices : BaseViewModels
    {
        private int _Id_Table;
        private DateTime _Start_Time;
        private DateTime _End_Time;
        private int _Price;
        public int Id { get; set; }
        public int Id_Table
        {
            get => _Id_Table;
            set
            {
                _Id_Table = value;
                OnPropertyChanged(nameof(Id_Table));
            }
        }
        public DateTime Start_Time
        {
            get => _Start_Time;
            set
            {
                _Start_Time = value;
                OnPropertyChanged(nameof(Start_Time));
            }
        }
        public DateTime End_Time
        {
            get => _End_Time;
            set
            {
                _End_Time = value;
                OnPropertyChanged(nameof(End_Time));
            }
        }
        public int Price
        {
            get => _Price;
            set
            {
                _Price = value;
                OnPropertyChanged(nameof(Price));
            }
        }
    }
}
