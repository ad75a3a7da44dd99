/*
 * Holds one discount event: a name, nullable start and end dates, separate nullable game and
 * product discounts, an event type and a staff id. Each of these setters stores the value and
 * calls the inherited OnPropertyChanged with its name. Id and Create_Date are auto properties
 * without that call, and the type applies no discount itself.
 */
namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    public class Event_Discounts : BaseViewModels
    {
        private string _Event_Name;
        private int? _Discount_Game;
        private int? _Discount_Product;
        private int? _Event_Type;
        private int? _Id_Staff;
        private DateTime? _Start_Date;
        private DateTime? _End_Date;
        public int Id { get; set; }
        /// <summary>
        /// No check ties Start_Date to End_Date; either may be null, and End_Date may come before
        /// Start_Date unless callers prevent it.
        /// </summary>
        public DateTime? Start_Date
        {
            get => _Start_Date;
            set
            {
                _Start_Date = value;
                OnPropertyChanged(nameof(Start_Date));
            }
        }
        public DateTime? End_Date
        {
            get => _End_Date;
            set
            {
                _End_Date = value;
                OnPropertyChanged(nameof(End_Date));
            }
        }
        /// <summary>
        /// Game and product discounts are stored apart and applied nowhere here; whether they are
        /// amounts or percentages is left to the code that reads them.
        /// </summary>
        public int? Discount_Game
        {
            get => _Discount_Game;
            set
            {
                _Discount_Game = value;
                OnPropertyChanged(nameof(Discount_Game));
            }
        }
        public int? Discount_Product
        {
            get => _Discount_Product;
            set
            {
                _Discount_Product = value;
                OnPropertyChanged(nameof(Discount_Product));
            }
        }
        public int? Event_Type
        {
            get => _Event_Type;
            set
            {
                _Event_Type = value;
                OnPropertyChanged(nameof(Event_Type));
            }
        }
        public DateTime? Create_Date { get; set; }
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
    }
}
