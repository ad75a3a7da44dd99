using Billiards_Manage_Software.ViewModels;
using System;

namespace Billiards_Manage_Software.Models
{
    /// <summary>
    /// đây là table {Accumulate} trong DB
    /// </summary>
    public class Accumulate: BaseViewModels
    {
        /// <summary>
        /// Only the properties that raise OnPropertyChanged refresh bound controls when set. Id,
        /// the foreign keys and the dates change without notifying the view.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Nullable backing fields let a row with unset point or discount columns load without
        /// failing.
        /// </summary>
        private int? _A_Start;
        private int? _A_Plus;
        private int? _A_Minus;
        private int? _A_Current;
        private int? _Discount;
        private int? _Discount_Product;

        public int? Id_Table { get; set; }
        public string Id_Game { get; set; }
        public int? Id_Customer { get; set; }

        /// <summary>
        /// ngày bắt đầu chơi
        /// </summary>
        public DateTime? Play_Date { get; set; }

        /// <summary>
        /// ngày thanh toán 
        /// </summary>
        public DateTime? Play_Paid { get; set; }

        /// <summary>
        /// tích lũy ban đầu
        /// </summary>
        public int? A_Start
        {
            get { return _A_Start; }
            set
            {
                _A_Start = value;
                OnPropertyChanged("A_Start");
            }
        }
        /// <summary>
        /// tích lũy cộng thêm
        /// </summary>
        public int? A_Plus
        {
            get { return _A_Plus; }
            set
            {
                _A_Plus = value;
                OnPropertyChanged("A_Plus");
            }
        }
        /// <summary>
        /// tích lũy bị trừ đi
        /// </summary>
        public int? A_Minus
        {
            get { return _A_Minus; }
            set
            {
                _A_Minus = value;
                OnPropertyChanged("A_Minus");
            }
        }
        /// <summary>
        /// tích lũy hiện tại
        /// </summary>
        public int? A_Current
        {
            get { return _A_Current; }
            set
            {
                _A_Current = value;
                OnPropertyChanged("A_Current");
            }
        }
        /// <summary>
        /// giảm giá tích lũy theo giờ
        /// </summary>
        public int? Discount
        {
            get { return _Discount; }
            set
            {
                _Discount = value;
                OnPropertyChanged("Discount");
            }
        }
        /// <summary>
        /// Plain auto-properties raise no change notification, so a grid does not refresh if these
        /// are edited after binding.
        /// </summary>
        public int? Id_Staff { get; set; }
        public DateTime? Created_Date { get; set; }

        /// <summary>
        /// giảm giá tích lũy theo sản phẩm
        /// </summary>
        public int? Discount_Product
        {
            get { return _Discount_Product; }
            set
            {
                _Discount_Product = value;
                OnPropertyChanged("Discount_Product");
            }
        }
    }
}
