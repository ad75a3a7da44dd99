namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    /// <summary>
    /// A staff account: login, personal data, role, salary (Type_Salary 1 monthly, 2 hourly) and working hours.
    /// </summary>
    public class User : BaseViewModels
    {
        private string _Account;
        private string _Password;
        private string _Real_Name;
        private string _Number_Phone;
        private string _Address;
        private DateTime? _Date_Of_Birth;
        private byte? _Role;
        private int? _Salary;
        private int? _Type_Salary;
        private int? _Non_Working_Day;
        private DateTime? _Start_Time;
        private DateTime? _End_Time;
        private byte? _Active;
        private DateTime? _Created_Date;
        public int Id { get; set; }
        public string Account
        {
            get => _Account;
            set
            {
                _Account = value;
                OnPropertyChanged(nameof(Account));
            }
        }
        public string Password
        {
            get => _Password;
            set
            {
                _Password = value;
                OnPropertyChanged(nameof(Password));
            }
        }
        public string Real_Name
        {
            get => _Real_Name;
            set
            {
                _Real_Name = value;
                OnPropertyChanged(nameof(Real_Name));
            }
        }
        public string Number_Phone
        {
            get => _Number_Phone;
            set
            {
                _Number_Phone = value;
                OnPropertyChanged(nameof(Number_Phone));
            }
        }
        public string Address
        {
            get => _Address;
            set
            {
                _Address = value;
                OnPropertyChanged(nameof(Address));
            }
        }
        public DateTime? Date_Of_Birth
        {
            get => _Date_Of_Birth;
            set
            {
                _Date_Of_Birth = value;
                OnPropertyChanged(nameof(Date_Of_Birth));
            }
        }
        public byte? Role
        {
            get => _Role;
            set
            {
                _Role = value;
                OnPropertyChanged(nameof(Role));
            }
        }
        public int? Salary
        {
            get => _Salary;
            set
            {
                _Salary = value;
                OnPropertyChanged(nameof(Salary));
            }
        }
        public int? Type_Salary
        {
            get => _Type_Salary;
            set
            {
                _Type_Salary = value;
                OnPropertyChanged(nameof(Type_Salary));
            }
        }
        public int? Non_Working_Day
        {
            get => _Non_Working_Day;
            set
            {
                _Non_Working_Day = value;
                OnPropertyChanged(nameof(Non_Working_Day));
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
