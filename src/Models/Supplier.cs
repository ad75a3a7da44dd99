namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    /// <summary>
    /// A supplier of goods; Active is 1 for a supplier in use.
    /// </summary>
    public class Supplier : BaseViewModels
    {
        private string _Supplier_Name;
        private string _Supplier_Phone;
        private string _Supplier_Address;
        private string _Suppiler_Note;
        private byte? _Active;
        private DateTime? _Created_Date;
        public int Id { get; set; }
        public string Supplier_Name
        {
            get => _Supplier_Name;
            set
            {
                _Supplier_Name = value;
                OnPropertyChanged(nameof(Supplier_Name));
            }
        }
        public string Supplier_Phone
        {
            get => _Supplier_Phone;
            set
            {
                _Supplier_Phone = value;
                OnPropertyChanged(nameof(Supplier_Phone));
            }
        }
        public string Supplier_Address
        {
            get => _Supplier_Address;
            set
            {
                _Supplier_Address = value;
                OnPropertyChanged(nameof(Supplier_Address));
            }
        }
        public string Suppiler_Note
        {
            get => _Suppiler_Note;
            set
            {
                _Suppiler_Note = value;
                OnPropertyChanged(nameof(Suppiler_Note));
            }
        }
        public byte? Active
        {
            get => _Active;
            set
            {
                _Active = value;
                OnPropertyChanged(nameof(Active));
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
    }
}
