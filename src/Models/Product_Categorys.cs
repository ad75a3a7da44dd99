namespace Billiards_Manage_Software.Models
{
    using System;
    using ViewModels;

    /// <summary>
    /// A product of the menu: names in two languages, input and sale price, stock quantity, unit name, active flag (0/1), category and picture path.
    /// </summary>
    public class Product_Categorys : BaseViewModels
    {
        private string _Vn_Product_Name;
        private string _Kr_Product_Name;
        private int? _Price_Input;
        private int? _Price_Ouput;
        private int? _Quantity;
        private string _Unit_Product;
        private byte? _Active;
        private int? _Category_Id;
        private string _Product_Image;
        private DateTime? _Created_Date;
        public int Id { get; set; }
        public string Vn_Product_Name
        {
            get => _Vn_Product_Name;
            set
            {
                _Vn_Product_Name = value;
                OnPropertyChanged(nameof(Vn_Product_Name));
            }
        }
        public string Kr_Product_Name
        {
            get => _Kr_Product_Name;
            set
            {
                _Kr_Product_Name = value;
                OnPropertyChanged(nameof(Kr_Product_Name));
            }
        }
        public int? Price_Input
        {
            get => _Price_Input;
            set
            {
                _Price_Input = value;
                OnPropertyChanged(nameof(Price_Input));
            }
        }
        public int? Price_Ouput
        {
            get => _Price_Ouput;
            set
            {
                _Price_Ouput = value;
                OnPropertyChanged(nameof(Price_Ouput));
            }
        }
        public int? Quantity
        {
            get => _Quantity;
            set
            {
                _Quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }
        public string Unit_Product
        {
            get => _Unit_Product;
            set
            {
                _Unit_Product = value;
                OnPropertyChanged(nameof(Unit_Product));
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
        public int? Category_Id
        {
            get => _Category_Id;
            set
            {
                _Category_Id = value;
                OnPropertyChanged(nameof(Category_Id));
            }
        }
        public string Product_Image
        {
            get => _Product_Image;
            set
            {
                _Product_Image = value;
                OnPropertyChanged(nameof(Product_Image));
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
