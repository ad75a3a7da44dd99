using Billiards_Manage_Software.ViewModels;
using System;

namespace Billiards_Manage_Software.Models
{
    //hien thị danh sách Game và sản phẩm đã gọi DataGrid {dtgrid_all_game_product}
    public class Cus_All_Game_And_Products: BaseViewModels
    {
        /// <summary>
        /// Stt, Created_Date, the times, Price_Unit, Id_Game, Paid_Date and Product_Name do not
        /// notify, so set them before the row is bound.
        /// </summary>
        public int Stt { get; set; }
        private string _Customer_Name;

        public string Customer_Name
        {
            get { return _Customer_Name; }
            set
            {
                _Customer_Name = value;
                OnPropertyChanged("Customer_Name");
            }
        }
        private string _Staff_Name;

        /// <summary>
        /// This row is shared by game and product entries. Only the fields for its kind are
        /// expected to be filled.
        /// </summary>
        public DateTime? Created_Date { get; set; }

        /// <summary>
        /// Dùng cho column bàn
        /// </summary>
        public int? Id_Table_Transform { get; set; }
        public string Staff_Name
        {
            get { return _Staff_Name; }
            set
            {
                _Staff_Name = value;
                OnPropertyChanged("Staff_Name");
            }
        }
        /// <summary>
        /// Start_Time and End_Time are stored apart from Count_Minutes. Setting them does not
        /// update the minutes.
        /// </summary>
        public DateTime? Start_Time { get; set; }
        public DateTime? End_Time { get; set; }
        private int? _Count_Minutes;

        /// <summary>
        /// Count_Minutes is set separately and raises its own notification. It is not computed from
        /// the times here.
        /// </summary>
        public int? Count_Minutes
        {
            get { return _Count_Minutes; }
            set
            {
                _Count_Minutes = value;
                OnPropertyChanged("Count_Minutes");
            }
        }

        /// <summary>
        /// Dùng cho column số lượng
        /// </summary>
        public int? Price_Unit { get; set; }
        private int? _Price_Game;

        /// <summary>
        /// Dùng cho column thành tiền
        /// </summary>
        public int? Price_Game
        {
            get { return _Price_Game; }
            set
            {
                _Price_Game = value;
                OnPropertyChanged("Price_Game");
            }
        }
        /// <summary>
        /// False means a game entry. Is_Visible is expected to follow this value.
        /// </summary>
        private bool _Is_Game_Or_Product;

        /// <summary>
        /// Khi đang chơi Game mà muốn tìm sản phẩm để út ra bàn
        /// </summary>
        public bool Is_Game_Or_Product
        {
            get { return _Is_Game_Or_Product; }
            set
            {
                _Is_Game_Or_Product = value;
                OnPropertyChanged("Is_Game_Or_Product");
            }
        }

        /// <summary>
        /// Is_Visible is not derived from Is_Game_Or_Product. The code that builds the row must
        /// keep the two consistent.
        /// </summary>
        private bool _Is_Visible;

        /// <summary>
        /// Dùng để hiển thị button Push || biến này phải tiếp xúc vs Id_This
        /// Vì nếu đang chơi Game (Is_Game_Or_Product == false) thì mới hiển thị Push
        /// </summary>
        public bool Is_Visible
        {
            get { return _Is_Visible; }
            set
            {
                _Is_Visible = value;
                OnPropertyChanged("Is_Visible");
            }
        }

        /// <summary>
        /// This is a non-nullable int, so it holds 0 until set. The same field carries either a
        /// game id or an output id, depending on the row kind.
        /// </summary>
        private int _Id_This; //Để chứa Id_Game or Id_Output
        /// <summary>
        /// Biến này chứa Id_Game or Id_Output khi gọn ShowInfo | set this.DataContext || set this.Name {window.Name}
        /// </summary>
        public int Id_This
        {
            get { return _Id_This; }
            set
            {
                _Id_This = value;
                OnPropertyChanged("Id_This");
            }
        }

        /// <summary>
        /// Dùng để in ra bill thanh toán | khi thanh toán từng món
        /// </summary>
        public int? Id_Game { get; set; }
        /// <summary>
        /// Ngày thanh toán || chỉ null khi Game or Product chưa Paid
        /// </summary>
        public DateTime? Paid_Date { get; set; }
        /// <summary>
        /// Only one of these two references is expected to be set for a row, matching
        /// Is_Game_Or_Product.
        /// </summary>
        private Game_Orders _This_Game_Orders;
        private Ouput_Orders _This_Output_Orders;

        /// <summary>
        /// dung de truyen tham so game order khi hien thi info game
        /// </summary>
        public Game_Orders This_Game_Orders
        {
            get { return _This_Game_Orders; }
            set
            {
                _This_Game_Orders = value;
                OnPropertyChanged("This_Game_Orders");
            }
        }

        /// <summary>
        /// dung de truyen tham so output order khi hien thi info product
        /// </summary>
        public Ouput_Orders This_Output_Orders
        {
            get { return _This_Output_Orders; }
            set
            {
                _This_Output_Orders = value;
                OnPropertyChanged("This_Output_Orders");
            }
        }
        public string Product_Name { get; set; }
    }
}
