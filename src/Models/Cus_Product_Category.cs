/*
 * Holds one product together with its category name as a bindable object. Each property except Id
 * and Created_Date writes its private field and then raises OnPropertyChanged, so a view bound to
 * it redraws when a value changes. Prices and Quantity are nullable ints and Active is a nullable
 * byte, so an empty value stays distinct from 0. The class itself does no validation or
 * calculation.
 */
using Billiards_Manage_Software.ViewModels;
using System;

namespace Billiards_Manage_Software.Models
{
    public class Cus_Product_Category: BaseViewModels
    {
        private string _Kr_Product_Name;
        private string _Vn_Product_Name;
        private string _Unit_Product;
        private string _Product_Image;
        private string _Category_Name;
        private int? _Price_Input;
        /// <summary>
        /// The backing field is spelled _Price_Output, but the property and its notification string
        /// are Price_Ouput. Bindings must use the property's spelling, or they will not resolve.
        /// </summary>
        private int? _Price_Output;
        private int? _Quantity;
        /// <summary>
        /// Active is a nullable byte with no range check here, so null and any value from 0 to 255
        /// are accepted.
        /// </summary>
        private byte? _Active;

        public int Id { get; set; }

        /// <summary>
        /// Kr_Product_Name and Vn_Product_Name are stored separately. Setting one never fills in or
        /// changes the other.
        /// </summary>
        public string Kr_Product_Name
        {
            get
            {
                return _Kr_Product_Name;
            }
            set
            {
                _Kr_Product_Name = value;
                OnPropertyChanged("Kr_Product_Name");
            }
        }
        public string Vn_Product_Name
        {
            get
            {
                return _Vn_Product_Name;
            }
            set
            {
                _Vn_Product_Name = value;
                OnPropertyChanged("Vn_Product_Name");
            }
        }
        public int? Price_Input
        {
            get
            {
                return _Price_Input;
            }
            set
            {
                _Price_Input = value;
                OnPropertyChanged("Price_Input");
            }
        }
        public int? Price_Ouput
        {
            get
            {
                return _Price_Output;
            }
            set
            {
                _Price_Output = value;
                OnPropertyChanged("Price_Ouput");
            }
        }
        /// <summary>
        /// Quantity is only stored. This class does not tie it to Price_Input or Price_Ouput, and
        /// it does not stop negative or null values.
        /// </summary>
        public int? Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                _Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }
        public byte? Active
        {
            get
            {
                return _Active;
            }
            set
            {
                _Active = value;
                OnPropertyChanged("Active");
            }
        }
        /// <summary>
        /// Id and Created_Date are auto-properties, so changing them after binding raises no
        /// notification.
        /// </summary>
        public DateTime? Created_Date { get; set; }
        public string Unit_Product
        {
            get
            {
                return _Unit_Product;
            }
            set
            {
                _Unit_Product = value;
                OnPropertyChanged("Unit_Product");
            }
        }

        public string Product_Image
        {
            get { return _Product_Image; }
            set
            {
                _Product_Image = value;
                OnPropertyChanged("Product_Image");
            }
        }

        /// <summary>
        /// Category_Name is kept as plain text on the product row, so it does not follow later
        /// renames of the category elsewhere unless it is reassigned.
        /// </summary>
        public string Category_Name
        {
            get { return _Category_Name; }
            set
            {
                _Category_Name = value;
                OnPropertyChanged("Category_Name");
            }
        }
    }
}
