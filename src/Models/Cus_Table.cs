/*
 * Holds a Table object with a row number and two table type names for display. Every property
 * raises OnPropertyChanged with its own name when set.
 */
using Billiards_Manage_Software.ViewModels;

namespace Billiards_Manage_Software.Models
{
    internal class Cus_Table: BaseViewModels
    {
        private int _Stt;
        private Table _Table;
        private string _Vn_Table_Type_Name;
        private string _Kr_Table_Type_Name;

        public int Stt
        {
            get { return _Stt; }
            set
            {
                _Stt = value;
                OnPropertyChanged("Stt");
            }
        }

        /// <summary>
        /// Replacing the Table object notifies through the name Table_Item. Changes made inside the
        /// existing Table object are not raised by this wrapper.
        /// </summary>
        public Table Table_Item
        {
            get { return _Table; }
            set
            {
                _Table = value;
                OnPropertyChanged("Table_Item");
            }
        }

        /// <summary>
        /// Vn_Table_Type_Name and Kr_Table_Type_Name are independent strings. Setting Table_Item
        /// does not fill them in.
        /// </summary>
        public string Vn_Table_Type_Name
        {
            get { return _Vn_Table_Type_Name; }
            set
            {
                _Vn_Table_Type_Name = value;
                OnPropertyChanged("Vn_Table_Type_Name");
            }
        }

        public string Kr_Table_Type_Name
        {
            get { return _Kr_Table_Type_Name; }
            set
            {
                _Kr_Table_Type_Name = value;
                OnPropertyChanged("Kr_Table_Type_Name");
            }
        }
    }
}
