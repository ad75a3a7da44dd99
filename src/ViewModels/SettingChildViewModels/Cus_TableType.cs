/*
 * Holds one table-type entry for binding: display texts for the type and the discount, a numeric
 * discount type, a table Id, a start and end time, and a price. Each of these raises a change
 * notification through BaseViewModels when set, so a bound view refreshes.
 */
using Billiards_Manage_Software.Models;
using System;

namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    public class Cus_TableType : BaseViewModels
    {
        /// <summary>
        /// Id is a plain auto-property, so unlike the other members it raises no notification when
        /// changed.
        /// </summary>
        public int Id { get; set; }

        string _Table_Type_Text;

        public string Table_Type_Text
        {
            get { return _Table_Type_Text; }
            set { _Table_Type_Text = value; OnPropertyChanged("Table_Type_Text"); }
        }

        string _Discount_Type_Text;

        public string Discount_Type_Text
        {
            get { return _Discount_Type_Text; }
            set { _Discount_Type_Text = value; OnPropertyChanged("Discount_Type_Text"); }
        }

        int _Discount_Type;

        public int Discount_Type
        {
            get { return _Discount_Type; }
            set { _Discount_Type = value; OnPropertyChanged("Discount_Type"); }
        }

        int _Id_Table;

        public int Id_Table
        {
            get { return _Id_Table; }
            set { _Id_Table = value; OnPropertyChanged("Id_Table"); }
        }

        /// <summary>
        /// Until assigned, Start_Time and End_Time hold DateTime.MinValue.
        /// </summary>
        DateTime _Start_Time;

        public DateTime Start_Time
        {
            get { return _Start_Time; }
            set { _Start_Time = value; OnPropertyChanged("Start_Time"); }
        }

        DateTime _End_Time;

        public DateTime End_Time
        {
            get { return _End_Time; }
            set { _End_Time = value; OnPropertyChanged("End_Time"); }
        }

        decimal _Price;

        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; OnPropertyChanged("Price"); }
        }



    }
}
