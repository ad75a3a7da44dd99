/*
 * Handles a double-click on a table tile by either opening a new game order and starting a
 * one-minute timer for it, or resuming timing for the single order still open on that table. Each
 * timer tick advances the tile's hh:mm display and recomputes Table_Game_Money from the table's
 * Table_Price and any time-of-day price windows. It then copies that amount into the order's
 * Price_Game, increments Count_Minutes and saves through the shared DataProvider context. Both
 * timers are handed to Keep_Timer, keyed by table Id. The file also totals all output orders into
 * Total_Money_Out_Put.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Billiards_Manage_Software.Models;
using System.Windows.Media.Effects;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Controls.Primitives;

namespace Billiards_Manage_Software.ViewModels
{
    public partial class HomePageViewModels : BaseViewModels
    {

        #region DoubleClickTableCommand
        /// <summary>
        /// Acts on the number of open orders (End_Time null) on the table: none starts a fresh
        /// order, exactly one resumes it, and two or more leave everything unchanged. Nothing
        /// happens while Table_Name is null.
        /// </summary>
        public void Start_DoubleClick_Table(int Id_Table)
        {
            if (Table_Name != null)
            {
                var Check_Order_Game = DataProvider.Ins.Data.Game_Orders.Where(c => c.Id_Table == Id_Table).Where(c => c.End_Time == null).OrderBy(c => c.Id).ToList();
                if (Check_Order_Game.Count == 0)
                {
                    // The tile must exist in List_Table_Item, or reading Table_Item.Id throws; the
                    // new order takes its starting Price_Game from the tile's current
                    // Table_Game_Money.
                    var Table_Item = List_Table_Item.Where(c => c.Id == Id_Table).FirstOrDefault();
                    var Check_Price_Table = DataProvider.Ins.Data.Tables.FirstOrDefault(c => c.Id == Table_Item.Id);
                    var New_Game_Order = new Game_Orders
                    {
                        Id_Table = Table_Item.Id,
                        Price_Game = Table_Item.Table_Game_Money,
                        Count_Minutes = 0,
                    };
                    New_Game_Order.Start_Time = DateTime.Now;
                    New_Game_Order.End_Time = null;
                    New_Game_Order.Created_Date = DateTime.Now;
                    DataProvider.Ins.Data.Game_Orders.Add(New_Game_Order);
                    // The order is saved before the timer starts, so it is stored even if no tick
                    // ever runs.
                    DataProvider.Ins.Data.SaveChanges();
                    // Reads the open order back from the context; this is the entity each tick
                    // edits and saves.
                    var Started_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(c => c.Id_Table == Id_Table && c.End_Time == null).FirstOrDefault();
                    Timer_Table_Col(Started_Game_Order, Check_Price_Table);
                }
                else if (Check_Order_Game.Count == 1)
                {
                    int Counter = 0;
                    string Check_Time;
                    var Check_Table_Start = Check_Order_Game.FirstOrDefault(c => c.Id_Table == Id_Table);
                    var Check_Table_Right_Time = List_Table_Item.FirstOrDefault(c => c.Id == Check_Table_Start.Id_Table);

                    // Elapsed minutes since Start_Time, rounded to the nearest whole minute by
                    // Convert.ToInt32; 90.6 minutes gives 91, shown as 01:31. The hh format drops
                    // whole days, so 1500 minutes shows 01:00.
                    Counter = Convert.ToInt32((DateTime.Now - Check_Table_Start.Start_Time).Value.TotalMinutes);
                    var Play_Time = TimeSpan.FromMinutes(Counter);
                    Check_Time = Play_Time.ToString(@"hh\:mm");
                    Check_Table_Right_Time.Table_Timer = Check_Time;
                    var Check_Price_Table = DataProvider.Ins.Data.Tables.FirstOrDefault(c => c.Id == Check_Table_Right_Time.Id);
                    var Price_Unit = Check_Table_Right_Time.Table_Price_Unit;
                    // The resumed timer counts on from Counter, so the display continues from the
                    // elapsed time rather than from 00:00.
                    Timer_Table_ColCounter(Counter, null, EventArgs.Empty, Price_Unit, Check_Price_Table, Table_Name, Check_Table_Start, Check_Table_Right_Time);
                }
            }
        }
        #endregion

        #region Counter Method
        /// <summary>
        /// Starts a one-minute DispatcherTimer for a new order. Each tick is one minute of play:
        /// the display advances by a minute, the charge is recomputed and the order is saved.
        /// The timer is kept in List_Timer, so stopping the table's game stops it.
        /// </summary>
        void Timer_Table_Col(Game_Orders _Check_Game_Order, Table Check_Price_Table)
        {

            // A DispatcherTimer raises Tick on the UI thread that created it, so the handler can
            // set tile properties and call SaveChanges there without marshalling.
            DispatcherTimer _t = new DispatcherTimer();
            _t.Interval = new TimeSpan(0, 1, 0);
            // Counter is captured by Timer_Tick and kept between ticks; the first tick, one minute
            // in, shows 00:01.
            int Counter = 0, Price_Unit = Check_Price_Table.Table_Price.Value;
            var Table_Item = List_Table_Item.FirstOrDefault(c => c.Id == _Check_Game_Order.Id_Table);

            _t.Tick += new EventHandler(Timer_Tick);
            _t.Start();
            Keep_Timer(_t, _Check_Game_Order.Id_Table.Value);
            void Timer_Tick(object sender, EventArgs e)
            {

                Counter++;
                var Computer_Time = TimeSpan.FromMinutes(Counter);
                Table_Item.Table_Timer = Computer_Time.ToString(@"hh\:mm");
                // Price windows are re-read from the database on every tick, taking rows whose
                // Id_Table equals the table's Id_Table_Type, so edits to them apply from the next
                // minute.
                var Check_Price_Detail = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Check_Price_Table.Id_Table_Type));

                if (Check_Price_Detail.Count != 0)
                {
                    foreach (var item in Check_Price_Detail)
                    {
                        var Start_Time = item.Start_Time.TimeOfDay;
                        var End_Time = item.End_Time.TimeOfDay;
                        var Type_Time_Start_End = End_Time - Start_Time;
                        var Type_Time_Start_End_Hours_Total = Type_Time_Start_End.TotalHours;
                        double Second_Day_Count_Time = 0;
                        // A window whose end time of day is not after its start is treated as
                        // crossing midnight. Example 22:00–02:00: the difference is -1200 minutes,
                        // so Second_Day_Count_Time is 1200 + 720 = 1920.
                        if (Type_Time_Start_End_Hours_Total <= 0.00)
                        {
                            var Check_Time_IsValid = End_Time - Start_Time;
                            Second_Day_Count_Time = Math.Abs(Check_Time_IsValid.TotalMinutes) + 720;

                        }

                        // The wrapped end moves forward by a day plus Second_Day_Count_Time; for
                        // 22:00–02:00 it becomes 02:00 + 24h + 32h = 58:00.
                        if (End_Time < Start_Time)
                        {

                            var Add_Time_Plus_Add_Day = End_Time.Add(new TimeSpan(24, 0, 0));
                            End_Time = Add_Time_Plus_Add_Day.Add(new TimeSpan(0, Convert.ToInt32(Second_Day_Count_Time), 0));
                        }
                        var Check_Current_IsValid = DateTime.Now.TimeOfDay;
                        if (Check_Current_IsValid.Hours >= 0)
                        {
                            // The current time is compared with the window's original end, not the
                            // shifted one, and early-morning times get the same offset. For
                            // 22:00–02:00, 01:00 becomes 33:00 and falls inside 22:00–58:00; 23:00
                            // stays and matches; 12:00 stays and is before 22:00. For a window
                            // like 08:00–17:00 the offset is zero.
                            if (Check_Current_IsValid <= item.End_Time.TimeOfDay)
                            {
                                Check_Current_IsValid = Check_Current_IsValid.Add(new TimeSpan(0, Convert.ToInt32(Second_Day_Count_Time), 0));
                            }
                        }

                        // Windows are tested in turn; the first one that holds the current time
                        // sets Table_Game_Money and ends the loop.
                        if (Check_Current_IsValid >= Start_Time && Check_Current_IsValid <= End_Time)
                        {

                            // Price selects how the per-minute rate comes from Table_Price: -100
                            // to -1 is a percentage discount, below -100 an absolute one. With
                            // Table_Price 500, -20 gives (int)(0.8 × 500) = 400 and -150 gives
                            // 350, each added to the order's running Price_Game.
                            if (item.Price < 0)
                            {
                                if (item.Price < 0 && item.Price >= -100)
                                {


                                    var Percent = 100 - Math.Abs(item.Price);

                                    var Factor = ((double)(Percent / 100f));
                                    Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + (int)(Factor * Check_Price_Table.Table_Price);
                                }
                                else
                                {
                                    var Adjusted_Price = (Check_Price_Table.Table_Price.Value - Math.Abs(item.Price));
                                    Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Adjusted_Price;

                                }
                            }
                            else if (item.Price > 0 && item.Price <= 100)
                            {
                                // From 1 to 100 is a percentage surcharge, so 20 gives (int)(1.2 ×
                                // 500) = 600; above 100 is an absolute surcharge, so 150 gives
                                // 650. A Price of 0 falls to the else branch and adds exactly
                                // Table_Price.
                                var Percent = 100 + Math.Abs(item.Price);

                                var Factor = ((double)(Percent / 100f));
                                Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + (int)(Factor * Check_Price_Table.Table_Price);

                            }
                            else
                            {
                                var Adjusted_Price = (Check_Price_Table.Table_Price.Value + Math.Abs(item.Price));
                                Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Adjusted_Price;
                            }
                            break;
                        }
                        else
                        {
                            // A window that does not hold the current time sets the base rate,
                            // Price_Game plus Table_Price; if no window matches, the last such
                            // assignment stands.
                            Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Check_Price_Table.Table_Price.Value;
                        }

                    }
                }
                else
                {
                    // With no windows the charge is the Table_Price times the minute count,
                    // not a running sum. Example: 500 per minute at minute 12 gives 6000.
                    Table_Item.Table_Game_Money = Price_Unit * Counter;
                }


                // Writing the total back into Price_Game makes the window branches accumulate,
                // each tick adding one minute's rate to the previous total. Count_Minutes rises by
                // one per tick, separately from Counter.
                _Check_Game_Order.Price_Game = Table_Item.Table_Game_Money;
                _Check_Game_Order.Count_Minutes = _Check_Game_Order.Count_Minutes + 1;
                DataProvider.Ins.Data.SaveChanges();

            }

        }
        /// <summary>
        /// Resumes timing for an order that is already open. Counter starts at the minutes already
        /// elapsed. Price_Unit is the tile's Table_Price_Unit. Table_Name_Copy, sender and e are
        /// not read.
        /// </summary>
        void Timer_Table_ColCounter(int Counter, object sender, EventArgs e, int Price_Unit, Table Check_Price_Table, string Table_Name_Copy, Game_Orders Check_Table_Start, Cus_Table_Home Table_Item)
        {
            // Same one-minute timer as for a new order, but Counter, the order and the tile come
            // in as arguments, and Keep_Timer is called only after Start.
            DispatcherTimer _t = new DispatcherTimer();
            _t.Interval = new TimeSpan(0, 1, 0);

            void Timer_Tick(object Tick_Sender, EventArgs Tick_Args)
            {
                // Counter is the parameter captured by the local function, so ticks increment the
                // value passed in; resuming at 91 makes the first tick show 01:32.
                Counter++;
                var Play_Time = TimeSpan.FromMinutes(Counter);
                Table_Item.Table_Timer = Play_Time.ToString(@"hh\:mm");
                // The window matching and rate rules below repeat those of the new-order timer,
                // applied to Check_Table_Start's Price_Game.
                var Check_Price_Detail = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Check_Price_Table.Id_Table_Type));
                if (Check_Price_Detail.Count != 0)
                {
                    foreach (var item in Check_Price_Detail)
                    {
                        var Start_Time = item.Start_Time.TimeOfDay;
                        var End_Time = item.End_Time.TimeOfDay;
                        var Type_Time_Start_End = End_Time - Start_Time;
                        var Type_Time_Start_End_Hours_Total = Type_Time_Start_End.TotalHours;
                        double Second_Day_Count_Time = 0;
                        if (Type_Time_Start_End_Hours_Total <= 0.00)
                        {
                            var Check_Time_IsValid = End_Time - Start_Time;
                            Second_Day_Count_Time = Math.Abs(Check_Time_IsValid.TotalMinutes) + 720;

                        }

                        if (End_Time < Start_Time)
                        {

                            var Add_Time_Plus_Add_Day = End_Time.Add(new TimeSpan(24, 0, 0));
                            End_Time = Add_Time_Plus_Add_Day.Add(new TimeSpan(0, Convert.ToInt32(Second_Day_Count_Time), 0));
                        }
                        var Check_Current_IsValid = DateTime.Now.TimeOfDay;
                        if (Check_Current_IsValid.Hours >= 0)
                        {
                            if (Check_Current_IsValid <= item.End_Time.TimeOfDay)
                            {
                                Check_Current_IsValid = Check_Current_IsValid.Add(new TimeSpan(0, Convert.ToInt32(Second_Day_Count_Time), 0));
                            }
                        }
                        if (Check_Current_IsValid >= Start_Time && Check_Current_IsValid <= End_Time)
                        {
                            if (item.Price < 0)
                            {
                                if (item.Price < 0 && item.Price >= -100)
                                {

                                    var Percent = 100 - Math.Abs(item.Price);

                                    var Factor = ((double)(Percent / 100f));
                                    Table_Item.Table_Game_Money = Check_Table_Start.Price_Game.Value + (int)(Factor * Check_Price_Table.Table_Price);
                                }
                                else
                                {
                                    var Adjusted_Price = (Check_Price_Table.Table_Price.Value - Math.Abs(item.Price));
                                    Table_Item.Table_Game_Money = Check_Table_Start.Price_Game.Value + Adjusted_Price;

                                }
                            }
                            else if (item.Price > 0 && item.Price <= 100)
                            {
                                var Percent = 100 + Math.Abs(item.Price);

                                var Factor = ((double)(Percent / 100f));
                                Table_Item.Table_Game_Money = Check_Table_Start.Price_Game.Value + (int)(Factor * Check_Price_Table.Table_Price);

                            }
                            else
                            {
                                var Adjusted_Price = (Check_Price_Table.Table_Price.Value + Math.Abs(item.Price));
                                Table_Item.Table_Game_Money = Check_Table_Start.Price_Game.Value + Adjusted_Price;
                            }
                            break;
                        }
                        else
                        {
                            Table_Item.Table_Game_Money = Check_Table_Start.Price_Game.Value + Check_Price_Table.Table_Price.Value;
                        }
                    }
                }
                else
                {
                    // Without windows the charge is Price_Unit times the total elapsed minutes, so
                    // a resumed order at minute 92 with a Price_Unit of 500 shows 46000.
                    Table_Item.Table_Game_Money = Price_Unit * Counter;
                }
                // Saving each tick keeps Price_Game and Count_Minutes current in the database;
                // Count_Minutes adds only ticks since this resume to its stored value.
                Check_Table_Start.Price_Game = Table_Item.Table_Game_Money;
                Check_Table_Start.Count_Minutes = Check_Table_Start.Count_Minutes + 1;
                DataProvider.Ins.Data.SaveChanges();
            }
            _t.Tick += new EventHandler(Timer_Tick);
            _t.Start();
            // Keyed by the order's Id_Table, which must be non-null or .Value throws.
            Keep_Timer(_t, Check_Table_Start.Id_Table.Value);
        }
        #endregion

        #region RightClick_DoubleEvent
        /// <summary>
        /// Returns false for every input; neither argument is read.
        /// </summary>
        bool Check_Name(string Display_Name, WrapPanel Check_Border)
        {
            return false;
        }
        #endregion


        #region Out_Order
        void Check_Money_Out()
        {

            // Reloads every output order from the context and sums Product_Price into
            // Total_Money_Out_Put; an empty set gives a total of 0.
            MoneyOuput = new ObservableCollection<Ouput_Orders>(DataProvider.Ins.Data.Ouput_Orders);
            Total_Money_Out_Put = MoneyOuput.Sum(c =>c.Product_Price);
   
        }

        public ICommand OutOrdersCommand { get; set; }
        #endregion
    }
}
