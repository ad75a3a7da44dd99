/*
 * Holds one cost entry with a name, a nullable int price and a creation date; only Reason_Name and
 * Reason_Price call the inherited OnPropertyChanged when set.
 */
namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    public class Fixed_Cost : BaseViewModels
    {
        private string _Reason_Name;
        private int? _Reason_Price;
        public int Id { get; set; }
        public string Reason_Name
        {
            get => _Reason_Name;
            set
            {
                _Reason_Name = value;
                OnPropertyChanged(nameof(Reason_Name));
            }
        }
        /// <summary>
        /// Nullable, so an unset price is null, not 0.
        /// </summary>
        public int? Reason_Price
        {
            get => _Reason_Price;
            set
            {
                _Reason_Price = value;
                OnPropertyChanged(nameof(Reason_Price));
            }
        }
        public DateTime? Created_Date { get; set; }
    }
}
