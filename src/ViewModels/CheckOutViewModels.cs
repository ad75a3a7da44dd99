/*
 * Reconciles the cash a staff member hands over at the end of a shift against what the database
 * recorded since the club's opening time, and saves the result as a CheckOut_Historys row.
 * WindowLoaded clears the inputs and fills the user list with Role 1, 2 or 3 accounts.
 * CheckOut_Command sums paid game and product orders in the shift window, splitting cash from
 * wallet payments, and subtracts input order costs from the cash figure. It compares that figure
 * with the counted Current_Money and saves only if the selected user's password matches.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Billiards_Manage_Software.Models;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// Holds the inputs of one check-out dialog: the selected user, the counted money and a note.
    /// </summary>
    class CheckOutViewModels: BaseViewModels
    {
        ObservableCollection<User> _List_User_Sales;
        User _Selected_User_Sale_Item;
        /// <summary>
        /// Amount the staff member counted, compared with the computed cash figure to get the
        /// excess or shortfall.
        /// </summary>
        int _Current_Money;
        /// <summary>
        /// Set by WindowLoaded from the command parameter and closed after a successful save, so
        /// WindowLoaded must run before CheckOut_Command.
        /// </summary>
        Window This_Window;
        private string _Checkout_Note;
        #region Properties

        public int Current_Money
        {
            get { return _Current_Money;}
            set { _Current_Money = value; OnPropertyChanged("Current_Money");}
        }
        public string Checkout_Note
        {
            get { return _Checkout_Note;}
            set { _Checkout_Note = value; OnPropertyChanged("Checkout_Note");}
        }
        public ObservableCollection<User> List_User_Sales
        {
            get { return _List_User_Sales; }
            set { _List_User_Sales = value; OnPropertyChanged("List_User_Sales"); }
        }
        public User Selected_User_Sale_Item
        {
            get { return _Selected_User_Sale_Item; }
            set { _Selected_User_Sale_Item = value; OnPropertyChanged("Selected_User_Sale_Item"); }
        }
        #endregion

        #region Commands
        public System.Windows.Input.ICommand WindowLoaded { get; set; }
        public System.Windows.Input.ICommand CheckOut_Command { get; set; }
        #endregion

        public CheckOutViewModels()
        {
            WindowLoaded = new ViewModels.RelayCommand<object>((p) =>
            {
                // The load action casts the parameter to Window, so it stays disabled until the
                // view passes one.
                if (p == null) return false;
                return true;
            }, (p) =>
            {
                This_Window = p as Window;
                ResetAllInput();
                LoginWindow login_Window = new LoginWindow();
                login_Window.Close();

                // Only users whose Role is 1, 2 or 3 can be picked; the list is rebuilt on every
                // load.
                List_User_Sales = new ObservableCollection<User>(Models.DataProvider.Ins.Data.Users.Where(c => (c.Role == 3 ||c.Role==1 || c.Role == 2)));
            });
            CheckOut_Command = new RelayCommand<object>((p) =>
            { 
                // The parameter is expected to be the PasswordBox itself, because WPF does not let
                // PasswordBox.Password be bound.
                string Password = (p as PasswordBox).Password;
                if (Selected_User_Sale_Item == null || string.IsNullOrEmpty(Password)) return false;
                if (string.IsNullOrEmpty(Current_Money.ToString())) return false;

                return true;
            }, (p) =>
            {
                CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
                // SingleOrDefault expects at most one club settings row and throws if there are
                // more.
                Club_Info clubInfo = Models.DataProvider.Ins.Data.Club_Info.SingleOrDefault();
                // Formatting today's date as a short string and parsing it back with the same
                // culture yields today at midnight, so adding the opening time-of-day gives
                // today's opening moment.
                DateTime Current_DateTime = Convert.ToDateTime(DateTime.Now.ToShortDateString(), cultureInfo.DateTimeFormat);
                DateTime Start_DateTime = Current_DateTime + clubInfo.Start_Time.Value.TimeOfDay;
                DateTime End_DateTime = DateTime.Now;
                // Before today's opening time the shift began the day before.
                if (Start_DateTime > End_DateTime) Start_DateTime = Start_DateTime.AddDays(-1);

                int Money = 0;
                int Wallet_Money = 0;
                int Minus = 0;
                int Plus = 0;
                int Price_Orders=0;

                // Both ends of the range are inclusive; input orders are matched on Created_Date,
                // while game and product orders use Paid_Date.
                ObservableCollection<Input_Orders> Input_Order_Price = new ObservableCollection<Input_Orders>(Models.DataProvider.Ins.Data.Input_Orders.Where(c => c.Created_Date >= Start_DateTime && c.Created_Date <= End_DateTime ));
                foreach (Input_Orders inputOrderPrice in Input_Order_Price)
                {
                    if (inputOrderPrice.Price_Order != null)
                    {
                        Price_Orders += inputOrderPrice.Price_Order.Value;
                    }
                }
                ObservableCollection<Game_Orders> Game_Orders = new ObservableCollection<Game_Orders>(Models.DataProvider.Ins.Data.Game_Orders.Where(c => c.Paid_Date >= Start_DateTime && c.Paid_Date <= End_DateTime ));
                foreach (Game_Orders game_Order in Game_Orders)
                {
                    // A null Type_Paid counts as cash in the drawer; any other value counts as
                    // wallet payment and is only reported, never compared.
                    if (game_Order.Type_Paid == null)
                    {
                        Money += game_Order.Price_Game.Value;
                    }
                    else
                    {
                        Wallet_Money += game_Order.Price_Game.Value;
                    }
                }
                ObservableCollection<Ouput_Orders> Ouput_Orders = new ObservableCollection<Ouput_Orders>(Models.DataProvider.Ins.Data.Ouput_Orders.Where(c =>c.Paid_Date >= Start_DateTime && c.Paid_Date <= End_DateTime));
                foreach (Ouput_Orders ouput_Order in Ouput_Orders)
                {
                    if (ouput_Order.Type_Paid == null)
                    {
                        if (ouput_Order.Product_Price != null)
                        {
                            Money += ouput_Order.Product_Price.Value;
                        }
                    }
                    else
                    {
                        // A missing product price adds zero to the wallet total, while in the cash
                        // branch above it is skipped.
                        Wallet_Money += ouput_Order.Product_Price.GetValueOrDefault();
                    }
                }
                string Password = (p as PasswordBox).Password;

                LoginWindow login_Window = new LoginWindow();
                LoginWindowViewModels _VM = login_Window.DataContext as LoginWindowViewModels;
                login_Window.Close();
                int? id;
                string name;
                // The staff identity comes from the login view model, preferring the sale identity
                // when one is set and falling back to the login identity.
                if (_VM.Id_Sale == null)
                {
                    id = _VM.Id_Login;
                    name = _VM.Name_Login;
                }
                else
                {
                    id = _VM.Id_Sale;
                    name = _VM.Name_Sale;

                }
                // The account of the selected user and the typed password must match one row;
                // SingleOrDefault throws if several users share that account and password.
                User check_User_ = Models.DataProvider.Ins.Data.Users.Where(c => c.Account == Selected_User_Sale_Item.Account).Where(c => c.Password == Password).SingleOrDefault();
                // For example, orders paid in cash of 800000 minus input costs of 300000 give
                // 500000 expected; counting 520000 gives Plus 20000, counting 480000 gives Minus
                // -20000.
                int plus_minus = Current_Money -(Money-Price_Orders);
                if (plus_minus > 0)
                {
                    Plus = plus_minus;
                }
                else if(plus_minus < 0)
                {
                    // The shortfall is stored as a negative number, not as its absolute value.
                    Minus = plus_minus;
                }
                else
                {
                    Plus = 0;
                    Minus = 0;
                }
                // On a wrong password nothing is saved and the window stays open so the user can
                // retry.
                if (check_User_ != null)
                {
                    DataProvider.Ins.Data.CheckOut_Historys.Add(new CheckOut_Historys()
                    {
                        Id_Staff = id,
                        Computer_Current_Money = (Money-Price_Orders),
                        Computer_Wallet_Money = Wallet_Money,
                        Created_Date = DateTime.Now,
                        Lost_Money = Minus,
                        Excess_Money = Plus,
                        Id_Staff_Transform = check_User_.Id,
                        Name_Staff_Transform=check_User_.Real_Name,
                        Checkout_Note = Checkout_Note,
                        Staff_Current_Money=Current_Money,
                        Staff_Name=name
                    });
                    DataProvider.Ins.Data.SaveChanges();
                    // Clears the sale identity on the login view model once the record is saved.
                    _VM.Id_Sale = null;
                    _VM.Name_Sale = null;
                    This_Window.Close();
                }
                else
                {
                    MessageBox.Show("Mật khẩu người được giao bị sai !");
                }
            });
        }
        /// <summary>
        /// Clears the selection, the counted money and the note; called on every window load so a
        /// reopened dialog starts empty.
        /// </summary>
        public void ResetAllInput()
        {
            Selected_User_Sale_Item = null;
            Current_Money = 0;
            Checkout_Note = null;
        }
    }
}
