/*
 * Holds one row that carries a Game_Orders reference and an Ouput_Orders reference, together with
 * its own copies of order fields such as item and customer names, quantity, unit and total prices,
 * start and end times, and ids. Is_Product and Is_Payment are plain flags: nothing here sets them
 * from the attached entities or keeps the copied fields in step with those entities. Every
 * property except Id stores its value and calls the inherited OnPropertyChanged with its name. The
 * class computes no totals; callers fill each field.
 */
using Billiards_Manage_Software.ViewModels;
using System;


namespace Billiards_Manage_Software.Models
{
    public class Game_And_Product_Orders : BaseViewModels
    {
        /// <summary>
        /// Either reference may be null; nothing here requires one to be set or keeps it consistent
        /// with Is_Product.
        /// </summary>
        private Game_Orders _Game_Order_Item;
        private Ouput_Orders _Output_Order_Item;
        /// <summary>
        /// Nullable and assigned by callers; no numbering happens here.
        /// </summary>
        private int? _Stt;
        private int? _Id_Game;
        private int? _Id_Table_Transform;
        private int? _Quantity;
        private int? _Id_Staff;
        private int? _Price_Per_Unit;
        /// <summary>
        /// Total_Price and Total_Price_All_Record are stored side by side and never derived here,
        /// so a caller that changes Quantity or Price_Per_Unit must reset them as well.
        /// </summary>
        private int? _Total_Price;
        private int? _Total_Price_All_Record;
        private DateTime? _Created_Date;
        private DateTime? _Start_Time;
        private DateTime? _End_Time;
        private string _Item_Name;
        private string _Customer_Name;
        /// <summary>
        /// A string, as in Game_Orders, while Ouput_Orders and Event_Register hold int? customer
        /// ids.
        /// </summary>
        private string _Id_Customer;
        /// <summary>
        /// Both flags default to false, so an unset row reads as neither product nor payment.
        /// </summary>
        private bool _Is_Product;
        private bool _Is_Payment;
        public int? Stt
        {
            get => _Stt;
            set
            {
                _Stt = value;
                OnPropertyChanged(nameof(Stt));
            }
        }
        public string Item_Name
        {
            get => _Item_Name;
            set
            {
                _Item_Name = value;
                OnPropertyChanged(nameof(Item_Name));
            }
        }
        public string Customer_Name
        {
            get => _Customer_Name;
            set
            {
                _Customer_Name = value;
                OnPropertyChanged(nameof(Customer_Name));
            }
        }
        /// <summary>
        /// No backing field and no notification call, unlike every other property in this class.
        /// </summary>
        public int Id { get; set; }
        public int? Quantity
        {
            get => _Quantity;
            set
            {
                _Quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }
        public int? Id_Game
        {
            get => _Id_Game;
            set
            {
                _Id_Game = value;
                OnPropertyChanged(nameof(Id_Game));
            }
        }
        public DateTime? Created_Date
        {
            get => _Created_Date;
            set
            {
                _Created_Date = value;
                OnPropertyChanged(nameof(Created_Date));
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
        public int? Price_Per_Unit
        {
            get => _Price_Per_Unit;
            set
            {
                _Price_Per_Unit = value;
                OnPropertyChanged(nameof(Price_Per_Unit));
            }
        }
        public int? Total_Price
        {
            get => _Total_Price;
            set
            {
                _Total_Price = value;
                OnPropertyChanged(nameof(Total_Price));
            }
        }
        public int? Total_Price_All_Record
        {
            get => _Total_Price_All_Record;
            set
            {
                _Total_Price_All_Record = value;
                OnPropertyChanged(nameof(Total_Price_All_Record));
            }
        }
        public bool Is_Product
        {
            get => _Is_Product;
            set
            {
                _Is_Product = value;
                OnPropertyChanged(nameof(Is_Product));
            }
        }
        public bool Is_Payment
        {
            get => _Is_Payment;
            set
            {
                _Is_Payment = value;
                OnPropertyChanged(nameof(Is_Payment));
            }
        }
        /// <summary>
        /// Start_Time and End_Time are nullable and not checked against each other; nothing here
        /// computes a duration from them.
        /// </summary>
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
        /// Setting Game_Order_Item replaces only the reference; copied fields such as Start_Time
        /// keep their old values.
        /// </summary>
        public Game_Orders Game_Order_Item
        {
            get => _Game_Order_Item;
            set
            {
                _Game_Order_Item = value;
                OnPropertyChanged(nameof(Game_Order_Item));
            }
        }

        public Ouput_Orders Output_Order_Item
        {
            get => _Output_Order_Item;
            set
            {
                _Output_Order_Item = value;
                OnPropertyChanged(nameof(Output_Order_Item));
            }
        }
    }
}
