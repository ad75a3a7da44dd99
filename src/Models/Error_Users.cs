/*
 * Holds one Error_Users row with a name, a note, a nullable price and a nullable byte type; those
 * four setters store the value and call the inherited OnPropertyChanged with their name.
 */
namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    public class Error_Users : BaseViewModels
    {
        private string _Error_Name;
        private string _Error_Note;
        /// <summary>
        /// Nullable, so a missing price is null rather than 0.
        /// </summary>
        private int? _Error_Price;
        private byte? _Type;
        /// <summary>
        /// Id and Created_Date are plain auto properties, so changing them makes no notification
        /// call.
        /// </summary>
        public int Id { get; set; }
        public string Error_Name
        {
            get => _Error_Name;
            set
            {
                _Error_Name = value;
                OnPropertyChanged(nameof(Error_Name));
            }
        }
        public int? Error_Price
        {
            get => _Error_Price;
            set
            {
                _Error_Price = value;
                OnPropertyChanged(nameof(Error_Price));
            }
        }
        public string Error_Note
        {
            get => _Error_Note;
            set
            {
                _Error_Note = value;
                OnPropertyChanged(nameof(Error_Note));
            }
        }
        public DateTime? Created_Date { get; set; }
        public byte? Type
        {
            get => _Type;
            set
            {
                _Type = value;
                OnPropertyChanged(nameof(Type));
            }
        }
    }
}
