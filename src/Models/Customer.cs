/*
 * Holds one customer record as a bindable object. Every property except Id and Created_Date writes
 * its private field and then raises OnPropertyChanged with a string name, so bound views refresh
 * on each assignment, including repeats of the same value. The nullable byte fields limit their
 * values to 0 through 255 or null. This class adds no other range checks, so callers decide which
 * values make sense.
 */
using Billiards_Manage_Software.ViewModels;
using System;

namespace Billiards_Manage_Software.Models
{
    public class Customer: BaseViewModels
    {
        public int Id { get; set; }
        private string _Account;
        private string _Password;
        private string _Display_Name;
        private string _Number_Phone;
        private string _Real_Name;
        private DateTime? _Date_Of_Birth;
        private byte? _Fiendly;
        private byte? _Accumulate;
        private byte? _Discount;
        private byte? _Discount_Product;

        /// <summary>
        /// The property is spelled Accounnt while its field is _Account. The notification uses
        /// "Accounnt", so bindings must use that spelling.
        /// </summary>
        public string Accounnt
        {
            get { return _Account; }
            set
            {
                _Account = value;
                OnPropertyChanged("Accounnt");
            }
        }
        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                OnPropertyChanged("Password");
            }
        }
        public string Real_Name
        {
            get { return _Real_Name; }
            set
            {
                _Real_Name = value;
                OnPropertyChanged("Real_Name");
            }
        }
        public string Display_Name
        {
            get { return _Display_Name; }
            set
            {
                _Display_Name = value;
                OnPropertyChanged("Display_Name");
            }
        }
        public string Number_Phone
        {
            get { return _Number_Phone; }
            set
            {
                _Number_Phone = value;
                OnPropertyChanged("Number_Phone");
            }
        }
        public DateTime? Date_Of_Birth
        {
            get { return _Date_Of_Birth; }
            set
            {
                _Date_Of_Birth = value;
                OnPropertyChanged("Date_Of_Birth");
            }
        }
        /// <summary>
        /// 0 la bt 
        /// 1 la VIP 
        /// </summary>
        public byte? Fiendly
        {
            // A nullable byte accepts null and values other than 0 and 1. Nothing here restricts
            // it to the two documented values.
            get { return _Fiendly; }
            set
            {
                _Fiendly = value;
                OnPropertyChanged("Fiendly");
            }
        }
        /// <summary>
        /// Accumulate here is a nullable byte, so it cannot go above 255, while the Accumulate
        /// record's amounts and Cus_Customers.Accumulate are ints. A caller copying between them
        /// must handle values above 255.
        /// </summary>
        public byte? Accumulate
        {
            get { return _Accumulate; }
            set
            {
                _Accumulate = value;
                OnPropertyChanged("Accumulate");
            }
        }
        /// <summary>
        /// giảm giá theo giờ
        /// </summary>
        public byte? Discount
        {
            // Discount and Discount_Product are nullable bytes with no range check, so for example
            // 150 is accepted here.
            get
            {
                return _Discount;
            }
            set
            {
                _Discount = value;
                OnPropertyChanged("Discount");
            }
        }
        /// <summary>
        /// Created_Date is an auto-property, so setting it raises no change notification, unlike
        /// the other customer fields.
        /// </summary>
        public DateTime? Created_Date { get; set; }

        /// <summary>
        /// giảm giá theo sản phẩm
        /// </summary>
        public byte? Discount_Product
        {
            get
            {
                return _Discount_Product;
            }
            set
            {
                _Discount_Product = value;
                OnPropertyChanged("Discount_Product");
            }
        }
    }
}
