/*
 * Holds one Input_Orders row: product, supplier and staff ids next to their names, a unit price,
 * quantity and order price, unit text, a paid flag and a creation date. Every property except Id
 * and Created_Date stores its value and calls the inherited OnPropertyChanged with its name.
 * Nothing here computes prices or looks names up from ids.
 */
namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    public class Input_Orders : BaseViewModels
    {
        private string _Product_Name;
        private string _Suppier_Name;
        /// <summary>
        /// Plain text, not the Unit_Product entity type that Cus_Unit_Product and the context use.
        /// </summary>
        private string _Unit_Product;
        private string _Staff_Name;
        /// <summary>
        /// Each id sits beside a name field: Id_Product with Product_Name, Id_Supplier with
        /// Suppier_Name and Id_Staff with Staff_Name. Setting one never updates the other, so
        /// callers keep each pair in step.
        /// </summary>
        private int? _Id_Product;
        private int? _Price_Unit;
        private int? _Product_Quantity;
        /// <summary>
        /// Stored, not computed from Price_Unit and Product_Quantity, so changing either of those
        /// leaves Price_Order as it was.
        /// </summary>
        private int? _Price_Order;
        private int? _Id_Supplier;
        private int? _Id_Staff;
        /// <summary>
        /// Nullable byte, so an unset flag is null and distinct from 0.
        /// </summary>
        private byte? _Paid_Or_No;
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
        public int? Price_Order
        {
            get => _Price_Order;
            set
            {
                _Price_Order = value;
                OnPropertyChanged(nameof(Price_Order));
            }
        }
        public int? Id_Supplier
        {
            get => _Id_Supplier;
            set
            {
                _Id_Supplier = value;
                OnPropertyChanged(nameof(Id_Supplier));
            }
        }
        public string Suppier_Name
        {
            get => _Suppier_Name;
            set
            {
                _Suppier_Name = value;
                OnPropertyChanged(nameof(Suppier_Name));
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
        public byte? Paid_Or_No
        {
            get => _Paid_Or_No;
            set
            {
                _Paid_Or_No = value;
                OnPropertyChanged(nameof(Paid_Or_No));
            }
        }
        /// <summary>
        /// Changing Created_Date makes no notification call.
        /// </summary>
        public DateTime? Created_Date { get; set; }
        public string Unit_Product
        {
            get => _Unit_Product;
            set
            {
                _Unit_Product = value;
                OnPropertyChanged(nameof(Unit_Product));
            }
        }
        public string Staff_Name
        {
            get => _Staff_Name;
            set
            {
                _Staff_Name = value;
                OnPropertyChanged(nameof(Staff_Name));
            }
        }
    }
}
