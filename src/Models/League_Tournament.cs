/*
 * Holds one League_Tournament row whose fields, unlike most models here, are not nullable. The
 * name, byte type, two DateTime values, quantity and price each store the value and call the
 * inherited OnPropertyChanged with their name.
 */
namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    public class League_Tournament : BaseViewModels
    {
        private string _Event_Name;
        private int _Event_Quantity;
        private int _Event_Price;
        /// <summary>
        /// Byte and int fields default to 0 rather than null.
        /// </summary>
        private byte _Event_Type;
        /// <summary>
        /// Plain DateTime fields, so an unset value is DateTime.MinValue rather than null; callers
        /// check for that instead of HasValue.
        /// </summary>
        private DateTime _Start_Time;
        private DateTime _Start_End;
        public int Id { get; set; }
        public string Event_Name
        {
            get => _Event_Name;
            set
            {
                _Event_Name = value;
                OnPropertyChanged(nameof(Event_Name));
            }
        }
        public byte Event_Type
        {
            get => _Event_Type;
            set
            {
                _Event_Type = value;
                OnPropertyChanged(nameof(Event_Type));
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
        public DateTime Start_End
        {
            get => _Start_End;
            set
            {
                _Start_End = value;
                OnPropertyChanged(nameof(Start_End));
            }
        }
        public int Event_Quantity
        {
            get => _Event_Quantity;
            set
            {
                _Event_Quantity = value;
                OnPropertyChanged(nameof(Event_Quantity));
            }
        }
        public int Event_Price
        {
            get => _Event_Price;
            set
            {
                _Event_Price = value;
                OnPropertyChanged(nameof(Event_Price));
            }
        }
        /// <summary>
        /// An auto property with no notification call, defaulting to DateTime.MinValue.
        /// </summary>
        public DateTime Created_Dated { get; set; }
    }
}
