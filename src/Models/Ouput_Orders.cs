/*
 * Holds one Ouput_Orders row: product, customer, staff, table, game and transform ids, product and
 * staff names, unit price, quantity and product price, a paid type and paid date, and Active and
 * Status values. Every property except Id and Created_Date stores the value and then calls the
 * inherited OnPropertyChanged with its name, even when the value is unchanged. Nothing here
 * relates the fields to one another; callers set each one.
 */
namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    public class Ouput_Orders : BaseViewModels
    {
        private string _Product_Name;
        /// <summary>
        /// Kept apart from _Id_Staff; setting one never updates the other.
        /// </summary>
        private string _Staff_Name;
        private int? _Id_Product;
        /// <summary>
        /// Int? here but a string in Game_Orders and Game_And_Product_Orders.
        /// </summary>
        private int? _Id_Customer;
        private int? _Id_Staff;
        private int? _Id_Table;
        private int? _Price_Unit;
        private int? _Product_Quantity;
        /// <summary>
        /// Stored, not computed from _Price_Unit and _Product_Quantity, so changing either of those
        /// leaves it as it was.
        /// </summary>
        private int? _Product_Price;
        /// <summary>
        /// _Id_Game and _Id_Table_Transform share names and types with Game_Orders properties, but
        /// nothing here checks that they match a Game_Orders row.
        /// </summary>
        private int? _Id_Game;
        private int? _Id_Table_Transform;
        /// <summary>
        /// _Active and _Status are separate int? values with no allowed range checked here; null is
        /// distinct from 0.
        /// </summary>
        private int? _Active;
        private int? _Status;
        /// <summary>
        /// Nullable byte, as Type_Paid in Game_Orders is.
        /// </summary>
        private byte? _Type_Paid;
        private DateTime? _Paid_Date;
        public int Id { get; set; }
        public int? Id_Product
        {
            get => _Id_Product;
            set
            {
                _Id_Product = value;
                OnPropertyChanged(nameof(Id_Product));
            }
        }
        public int? Id_Customer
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
        public int? Id_Table
        {
            get => _Id_Table;
            set
            {
                _Id_Table = value;
                OnPropertyChanged(nameof(Id_Table));
            }
        }
        public string Product_Name
        {
            get => _Product_Name;
            set
            {
                _Product_Name = value;
                OnPropertyChanged(nameof(Product_Name));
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
        public int? Product_Quantity
        {
            get => _Product_Quantity;
            set
            {
                _Product_Quantity = value;
                OnPropertyChanged(nameof(Product_Quantity));
            }
        }
        public int? Product_Price
        {
            get => _Product_Price;
            set
            {
                _Product_Price = value;
                OnPropertyChanged(nameof(Product_Price));
            }
        }
        /// <summary>
        /// Stays null until set and is not tied to Type_Paid.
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
        /// An auto property, so changing it makes no notification call.
        /// </summary>
        public DateTime? Created_Date { get; set; }
        public string Staff_Name
        {
            get => _Staff_Name;
            set
            {
                _Staff_Name = value;
                OnPropertyChanged(nameof(Staff_Name));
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
        public int? Id_Table_Transform
        {
            get => _Id_Table_Transform;
            set
            {
                _Id_Table_Transform = value;
                OnPropertyChanged(nameof(Id_Table_Transform));
            }
        }
        public byte? Type_Paid
        {
            get => _Type_Paid;
            set
            {
                _Type_Paid = value;
                OnPropertyChanged(nameof(Type_Paid));
            }
        }
        public int? Active
        {
            get => _Active;
            set
            {
                _Active = value;
                OnPropertyChanged(nameof(Active));
            }
        }
        public int? Status
        {
            get => _Status;
            set
            {
                _Status = value;
                OnPropertyChanged(nameof(Status));
            }
        }
    }
}
