namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    /// <summary>
    /// A penalty (Type 1) or bonus (Type 2) given to a staff member by a manager.
    /// </summary>
    public class User_Check_Errors : BaseViewModels
    {
        private int? _Id_Staff;
        private string _Staff_Name;
        private int? _Id_Error;
        private string _Error_Name;
        private int? _Error_Price;
        private string _Error_Note;
        private int? _Id_Manager;
        private string _Admin_Name;
        private byte? _Type;
        private DateTime? _Created_Date;
        public int Id { get; set; }
        public int? Id_Staff
        {
            get => _Id_Staff;
            set
            {
                _Id_Staff = value;
                OnPropertyChanged(nameof(Id_Staff));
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
        public int? Id_Error
        {
            get => _Id_Error;
            set
            {
                _Id_Error = value;
                OnPropertyChanged(nameof(Id_Error));
            }
        }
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
        public int? Id_Manager
        {
            get => _Id_Manager;
            set
            {
                _Id_Manager = value;
                OnPropertyChanged(nameof(Id_Manager));
            }
        }
        public string Admin_Name
        {
            get => _Admin_Name;
            set
            {
                _Admin_Name = value;
                OnPropertyChanged(nameof(Admin_Name));
            }
        }
        public byte? Type
        {
            get => _Type;
            set
            {
                _Type = value;
                OnPropertyChanged(nameof(Type));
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
