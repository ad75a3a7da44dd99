/*
 * Stores one checkout history record as a bindable object. Each property with a private backing
 * field stores the assigned value, then calls the inherited OnPropertyChanged with its own name so
 * bound views refresh. Id, Id_Staff, Id_Staff_Transform and Created_Date are plain auto-properties
 * that raise no notification, so changing them after binding does not update the display.
 */
using Billiards_Manage_Software.ViewModels;
using System;

namespace Billiards_Manage_Software.Models
{
    /// <summary>
    /// đây là table {CheckOut_Historys} trong DB
    /// </summary>
    public class CheckOut_Historys: BaseViewModels
    {
        public int Id { get; set; }
        public int? Id_Staff { get; set; }

        private string _Staff_Name;

        private string _Checkout_Note;

        private string _Name_Staff_Transform;

        private int? _Staff_Current_Money;

        private int? _Computer_Current_Money;

        private int? _Computer_Wallet_Money;

        private int? _Lost_Money;

        private int? _Excess_Money;



        /// <summary>
        /// The setter has no equality check, so every assignment raises a change notification, even
        /// one that repeats the current value.
        /// </summary>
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
        /// Holds only the number. The matching text is Name_Staff_Transform, and the two are set
        /// separately, so neither keeps the other in step.
        /// </summary>
        public int? Id_Staff_Transform { get; set; }

        public string Name_Staff_Transform
        {
            get { return _Name_Staff_Transform; }
            set
            {
                _Name_Staff_Transform = value;
                OnPropertyChanged("Name_Staff_Transform");
            }
        }

        /// <summary>
        /// Money values are nullable ints, so null stays distinct from 0. The class computes none
        /// of them from the others, so Lost_Money and Excess_Money keep whatever the caller
        /// assigns.
        /// </summary>
        public int? Staff_Current_Money
        {
            get { return _Staff_Current_Money; }
            set
            {
                _Staff_Current_Money = value;
                OnPropertyChanged("Staff_Current_Money");
            }
        }
        public int? Computer_Current_Money
        {
            get { return _Computer_Current_Money; }
            set
            {
                _Computer_Current_Money = value;
                OnPropertyChanged("Computer_Current_Money");
            }
        }
        public DateTime? Created_Date { get; set; }
        public string Checkout_Note
        {
            get { return _Checkout_Note; }
            set
            {
                _Checkout_Note = value;
                OnPropertyChanged("Checkout_Note");
            }
        }
        public int? Computer_Wallet_Money
        {
            get { return _Computer_Wallet_Money; }
            set
            {
                _Computer_Wallet_Money = value;
                OnPropertyChanged("Computer_Wallet_Money");
            }
        }
        public int? Lost_Money
        {
            get { return _Lost_Money; }
            set
            {
                _Lost_Money = value;
                OnPropertyChanged("Lost_Money");
            }
        }
        public int? Excess_Money
        {
            get { return _Excess_Money; }
            set
            {
                _Excess_Money = value;
                OnPropertyChanged("Excess_Money");
            }
        }
    }
}
