/*
 * Holds one game order: table and transform ids, nullable start, end and paid times, a minute
 * count, unit and game prices, customer and staff ids, a game id and a paid type. Most setters
 * store the value and call the inherited OnPropertyChanged with their name; Id, Created_Date and
 * ModifiedDate are auto properties with no such call. Nothing here derives Count_Minutes or
 * Price_Game from the times or the unit price; callers set them.
 */
namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    public class Game_Orders : BaseViewModels
    {
        private string _Id_Customer;
        private int? _Id_Table;
        private int? _Id_Table_Transform;
        private int? _Count_Minutes;
        private int? _Price_Unit;
        private int? _Price_Game;
        private int? _Id_Staff;
        private int? _Id_Game;
        private byte? _Type_Paid;
        private DateTime? _Start_Time;
        private DateTime? _End_Time;
        private DateTime? _Paid_Date;
        public int Id { get; set; }
        public int? Id_Table
        {
            get => _Id_Table;
            set
            {
                _Id_Table = value;
                OnPropertyChanged(nameof(Id_Table));
            }
        }
        public int? Id_Table_Transform
        {
            get => _Id_Table_Transform;
            set
            {
                _Id_Table_Transform = value;
                OnPropertyChanged(nameof(Id_Table_Transform));
            }
        }
        public DateTime? Start_Time
        {
            get => _Start_Time;
            set
            {
                _Start_Time = value;
                OnPropertyChanged(nameof(Start_Time));
            }
        }
        public DateTime? End_Time
        {
            get => _End_Time;
            set
            {
                _End_Time = value;
                OnPropertyChanged(nameof(End_Time));
            }
        }
        /// <summary>
        /// Count_Minutes, Price_Unit and Price_Game are independent fields, so updating one leaves
        /// the others as they were.
        /// </summary>
        public int? Count_Minutes
        {
            get => _Count_Minutes;
            set
            {
                _Count_Minutes = value;
                OnPropertyChanged(nameof(Count_Minutes));
            }
        }
        public int? Price_Unit
        {
            get => _Price_Unit;
            set
            {
                _Price_Unit = value;
                OnPropertyChanged(nameof(Price_Unit));
            }
        }
        public int? Price_Game
        {
            get => _Price_Game;
            set
            {
                _Price_Game = value;
                OnPropertyChanged(nameof(Price_Game));
            }
        }
        /// <summary>
        /// A string here, unlike the int? customer id in Ouput_Orders.
        /// </summary>
        public string Id_Customer
        {
            get => _Id_Customer;
            set
            {
                _Id_Customer = value;
                OnPropertyChanged(nameof(Id_Customer));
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
        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        public DateTime? Paid_Date
        {
            get => _Paid_Date;
            set
            {
                _Paid_Date = value;
                OnPropertyChanged(nameof(Paid_Date));
            }
        }
        /// <summary>
        /// Changing Created_Date or ModifiedDate makes no notification call.
        /// </summary>
        public DateTime? Created_Date { get; set; }
        /// <summary>
        /// Time of the last start, resume or stop of the game.
        /// </summary>
        public DateTime? ModifiedDate { get; set; }
        public int? Id_Game
        {
            get => _Id_Game;
            set
            {
                _Id_Game = value;
                OnPropertyChanged(nameof(Id_Game));
            }
        }
        /// <summary>
        /// A nullable byte whose values are not checked here; Ouput_Orders has a property with the
        /// same name and type.
        /// </summary>
        public byte? Type_Paid
        {
            get => _Type_Paid;
            set
            {
                _Type_Paid = value;
                OnPropertyChanged(nameof(Type_Paid));
            }
        }
    }
}
