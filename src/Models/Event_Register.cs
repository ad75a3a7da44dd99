/*
 * Links an Id_Customer to an Id_Event, together with a staff id, event name and price, a paid flag
 * and a creation date. The setters for the nullable ids, name, price and flag store the value and
 * call the inherited OnPropertyChanged with their name; Id and Created_Date make no such call.
 */
namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    public class Event_Register : BaseViewModels
    {
        private string _Event_Name;
        private int? _Id_Customer;
        private int? _Id_Event;
        private int? _Id_Staff;
        private int? _Event_Price;
        private byte? _Paid_Or_No;
        public int Id { get; set; }
        /// <summary>
        /// Int? here, while Game_Orders and Game_And_Product_Orders keep Id_Customer as a string,
        /// so values from them can't be compared without conversion.
        /// </summary>
        public int? Id_Customer
        {
            get => _Id_Customer;
            set
            {
                _Id_Customer = value;
                OnPropertyChanged(nameof(Id_Customer));
            }
        }
        public int? Id_Event
        {
            get => _Id_Event;
            set
            {
                _Id_Event = value;
                OnPropertyChanged(nameof(Id_Event));
            }
        }
        public int? Id_Staff
        {
            get => _Id_Staff;
            set
            {
                _Id_Staff = value;
                OnPropertyChanged(nameof(Id_Staff));
            }
        }
        public string Event_Name
        {
            get => _Event_Name;
            set
            {
                _Event_Name = value;
                OnPropertyChanged(nameof(Event_Name));
            }
        }
        public int? Event_Price
        {
            get => _Event_Price;
            set
            {
                _Event_Price = value;
                OnPropertyChanged(nameof(Event_Price));
            }
        }
        /// <summary>
        /// A nullable byte, so null, 0 and any other byte are distinct states left to callers to
        /// interpret.
        /// </summary>
        public byte? Paid_Or_No
        {
            get => _Paid_Or_No;
            set
            {
                _Paid_Or_No = value;
                OnPropertyChanged(nameof(Paid_Or_No));
            }
        }
        public DateTime? Created_Date { get; set; }
    }
}
