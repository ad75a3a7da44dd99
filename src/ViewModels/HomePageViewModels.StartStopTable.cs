/*
 * Toggles a billiard table's game and works out what each minute of play costs from the
 * time-of-day price bands of the table's type. StartStopTable chooses one of three paths from the
 * stored Game_Orders and Event_Register rows. With no open order it starts a game; when Id_Event
 * is 1 it resumes a paused game; otherwise it stops the game. The start and resume paths create a
 * one-minute DispatcherTimer whose ticks add Minute_Price to the order's running Price_Game; the
 * timer is tagged with the table id and kept in List_Timer so that a later stop can find it. Every
 * path writes the table's address strings to the two serial ports and saves through the shared
 * DataProvider context.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace Billiards_Manage_Software.ViewModels
{
    public partial class HomePageViewModels : BaseViewModels
    {
        #region On/Off game method
        /// <summary>
        /// The price of one minute on the table at the time of day Time, as each tick adds it
        /// (StartStopTable, Class_Timer). The first of its type's rules whose window holds Time
        /// wins; with none, the minute costs the table price.
        /// </summary>
        internal static int Minute_Price(Table Check_Price_Table, TimeSpan Time)
        {
            // The table price is the starting value and is returned unchanged when no rule's
            // window holds Time.
            int Minute_Money = (int)Check_Price_Table.Table_Price;
            // Rules are chosen by the table's type id, matched against
            // Table_Detail_Prices.Id_Table, and are tried in the order the query returns them.
            ObservableCollection<Table_Detail_Prices> List_Pricing_Time_Tick = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Check_Price_Table.Id_Table_Type));

            foreach (var Pricing_Time_Item in List_Pricing_Time_Tick)
            {
                TimeSpan startTime = Pricing_Time_Item.Start_Time.TimeOfDay;
                TimeSpan stopTime = Pricing_Time_Item.End_Time.TimeOfDay;
                TimeSpan Midnight_Offset = new TimeSpan();

                TimeSpan duration = stopTime - startTime;
                // A rule whose end is at or before its start runs over midnight. Its offset is the
                // absolute length in minutes plus 720. For example, 22:00 to 02:00 has a length of
                // -1200 minutes, so the offset is 1920 minutes (32 h). For a same-day rule the
                // offset stays zero.
                if (duration.TotalHours <= 0)
                {
                    duration = stopTime - startTime;
                    Midnight_Offset = TimeSpan.FromMinutes(Math.Abs(duration.TotalMinutes)) + TimeSpan.FromMinutes(720);
                }

                if (stopTime < startTime)
                {
                    // The end moves to the next day and then past it by the offset. For 22:00 to
                    // 02:00 that gives 26 h + 32 h = 58 h, so the window runs from 22 h to 58 h.
                    duration = (stopTime.Add(new TimeSpan(24, 0, 0)));
                    stopTime = duration.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset.TotalMinutes), 0));
                }

                TimeSpan Now_Time = Time;
                int Day = Now_Time.Hours;
                // Hours of a time of day is between 0 and 23, so this test holds for every Time.
                // Only the comparison with the rule's original end decides whether Time is
                // shifted.
                if (Day >= 0)
                {
                    // Times up to the rule's original end are shifted by the offset. For 22:00 to
                    // 02:00, 01:00 becomes 33 h and lies inside 22–58 h. 23:00 is not shifted and
                    // lies inside as it is. 03:00 stays at 3 h, below the start, so the rule does
                    // not match.
                    if (Now_Time <= Pricing_Time_Item.End_Time.TimeOfDay)
                    {
                        Now_Time = Now_Time.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset.TotalMinutes), 0));
                    }
                }

                // A rule whose start equals its end gets a 720-minute offset but keeps its end.
                // Times up to that end are shifted past it, and later times already lie past it,
                // so such a rule matches no time.
                if (Now_Time >= startTime && Now_Time <= stopTime)
                {
                    // Price is read four ways. A value from -1 to -100 is a percent off, below
                    // -100 an amount off, 1 to 100 a percent added, and 0 or above 100 an amount
                    // added.
                    if (Pricing_Time_Item.Price < 0)
                    {
                        if (Pricing_Time_Item.Price < 0 && Pricing_Time_Item.Price >= -100)
                        {
                            int percent = Math.Abs(Pricing_Time_Item.Price);
                            // Example: table price 1000 and Price -20 give a factor of 0.8, so
                            // 800. Price -100 gives a factor of 0, so the minute is free.
                            float result = (100 - percent) / 100f;

                            Minute_Money = (int)(Check_Price_Table.Table_Price * result);
                        }
                        else
                        {
                            // Example: 1000 and Price -150 give 850. The integer result goes below
                            // zero when the amount is larger than the table price.
                            int result = (int)Check_Price_Table.Table_Price - Math.Abs(Pricing_Time_Item.Price);

                            Minute_Money = result;
                        }
                    }
                    else if (Pricing_Time_Item.Price > 0 && Pricing_Time_Item.Price <= 100)
                    {
                        // Example: 1000 and Price 20 give a factor of 1.2, so 1200. The float
                        // product is truncated by the int cast.
                        float result = (100 + Math.Abs(Pricing_Time_Item.Price)) / 100f;

                        Minute_Money = (int)(Check_Price_Table.Table_Price * result);
                    }
                    else
                    {
                        // Price 0 ends up here and adds nothing. 1000 and Price 250 give 1250.
                        int result = (int)Check_Price_Table.Table_Price + Math.Abs(Pricing_Time_Item.Price);

                        Minute_Money = result;
                    }

                    // The first matching rule ends the search, so when windows overlap, the rule
                    // the query returns first sets the price.
                    break;
                }
            }
            return Minute_Money;
        }

        /// <summary>
        /// The table id comes from the button's Tag. The outer catch handles errors from every
        /// path, including a null card, an unknown table or several open orders.
        /// </summary>
        private void StartStopTable(Button p)
        {
            // This conversion runs before the try block, so a Tag that cannot be converted throws
            // to the caller. A null Tag converts to 0.
            int Id_Table = Convert.ToInt32(p.Tag);

            try
            {
                // SingleOrDefault returns null when no card has this id. The first later use of
                // the card then throws into the outer catch, while the blink reset below swallows
                // it.
                Cus_Table_Home Table_Item = List_Table_Item.Where(c => c.Id == Id_Table).SingleOrDefault();

                try
                {
                    // A running blink is stopped and the background restored: #2F8F9D when
                    // Cus_Background is empty, otherwise the card's own colour. Any failure here
                    // is ignored.
                    if (Table_Item.Blink != null)
                    {
                        Table_Item.Blink.Stop();

                        if (string.IsNullOrEmpty(Table_Item.Cus_Background))
                        {
                            Table_Item.Backgorund_Color = (SolidColorBrush)new BrushConverter().ConvertFrom("#2F8F9D");
                        }
                        else
                        {
                            Table_Item.Backgorund_Color = (SolidColorBrush)new BrushConverter().ConvertFrom(Table_Item.Cus_Background);
                        }
                    }
                }
                catch (Exception)
                {
                }

                // SingleOrDefault throws when the table has more than one order with no End_Time.
                // That error reaches the outer catch, which deletes one of those orders and runs
                // the toggle again.
                Game_Orders Check_Table_Start = DataProvider.Ins.Data.Game_Orders.Where(c => c.End_Time == null && c.Id_Table == Id_Table).SingleOrDefault();
                Table Check_Price_Table = DataProvider.Ins.Data.Tables.Where(c => c.Id == Id_Table).SingleOrDefault();
                Club_Info Club_Info_Pricing_Model = DataProvider.Ins.Data.Club_Info.SingleOrDefault();

                // An unknown table id leaves Check_Price_Table null, and this dereference throws
                // into the outer catch. Price_Unit is stored on a new order as its base price.
                int Price_Unit = (int)Check_Price_Table.Table_Price;

                // Counter is the count of billed minutes. It starts at 1 because the first minute
                // is charged when the game starts. The timer closures capture this local and keep
                // incrementing it after the method returns.
                int Counter = 1;

                // With no open order for the table, a new game starts.
                if (Check_Table_Start == null)
                {
                    // The card shows 00:01 straight away, because the first minute is already in
                    // the opening price.
                    Table_Item.Table_Timer = "00:01";
                    Table_Item.Start_Disabled = false;
                    Table_Item.Stop_Disabled = true;

                    // The pause control is only set for cards whose Active is 1.
                    if (Table_Item.Active == 1)
                    {
                        Table_Item.Pause_Disabled = true;
                        Table_Item.Pause_Opacity = 1;
                    }

                    Table_Item.Start_Opacity = 0.3f;
                    Table_Item.Stop_Opacity = 1;

                    int Current_Price = 0;

                    int Id_Table_Type = Convert.ToInt32(Check_Price_Table.Id_Table_Type);

                    // Uses the same band logic as Minute_Price, applied to the current time. The
                    // result is the first minute's price, which becomes the order's opening
                    // Price_Game.
                    ObservableCollection<Table_Detail_Prices> List_Pricing_Time = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Id_Table_Type));

                    // With no rules for the table type, the first minute costs the table price.
                    if (List_Pricing_Time.Count == 0)
                    {
                        Table_Item.Table_Game_Money = Price_Unit;
                        Current_Price = Price_Unit;
                    }
                    else
                    {
                        foreach (var Pricing_Time_Item in List_Pricing_Time)
                        {
                            TimeSpan startTime = Pricing_Time_Item.Start_Time.TimeOfDay;
                            TimeSpan stopTime = Pricing_Time_Item.End_Time.TimeOfDay;
                            // The offset is reset for each rule.
                            double Midnight_Offset = 0;

                            TimeSpan duration = stopTime - startTime;

                            // Here the offset is kept as a double number of minutes rather than a
                            // TimeSpan. Its values and the shifted times are the same as in
                            // Minute_Price.
                            if (duration.TotalHours <= 0)
                            {
                                duration = stopTime - startTime;
                                Midnight_Offset = Math.Abs(duration.TotalMinutes) + 720;
                            }

                            if (stopTime < startTime)
                            {
                                duration = (stopTime.Add(new TimeSpan(24, 0, 0)));
                                stopTime = duration.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset), 0));
                            }

                            TimeSpan Now_Time = DateTime.Now.TimeOfDay;
                            int Day = Now_Time.Hours;

                            if (Day >= 0)
                            {
                                if (Now_Time <= Pricing_Time_Item.End_Time.TimeOfDay)
                                {
                                    Now_Time = Now_Time.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset), 0));
                                }
                            }

                            // The percent and amount cases below follow the same four-way reading
                            // of Price as in Minute_Price. Each case replaces the raw Price set
                            // just above.
                            if (Now_Time >= startTime && Now_Time <= stopTime)
                            {
                                Table_Item.Table_Game_Money = Pricing_Time_Item.Price;
                                Current_Price = Pricing_Time_Item.Price;

                                if (Pricing_Time_Item.Price < 0)
                                {
                                    if (Pricing_Time_Item.Price < 0 && Pricing_Time_Item.Price >= -100)
                                    {
                                        int percent = Math.Abs(Pricing_Time_Item.Price);
                                        float result = (100 - percent) / 100f;

                                        Table_Item.Table_Game_Money = (int)(Check_Price_Table.Table_Price * result);
                                        Current_Price = (int)(Check_Price_Table.Table_Price * result);
                                    }
                                    else
                                    {
                                        int result = (int)Check_Price_Table.Table_Price - Math.Abs(Pricing_Time_Item.Price);

                                        Table_Item.Table_Game_Money = result;
                                        Current_Price = result;
                                    }
                                }
                                else if (Pricing_Time_Item.Price > 0 && Pricing_Time_Item.Price <= 100)
                                {
                                    float result = (100 + Math.Abs(Pricing_Time_Item.Price)) / 100f;

                                    Table_Item.Table_Game_Money = (int)(Check_Price_Table.Table_Price * result);
                                    Current_Price = (int)(Check_Price_Table.Table_Price * result);
                                }
                                else
                                {
                                    int result = (int)Check_Price_Table.Table_Price + Math.Abs(Pricing_Time_Item.Price);

                                    Table_Item.Table_Game_Money = result;
                                    Current_Price = result;
                                }
                                // The first match ends the loop, so the matching rule's price
                                // stays.
                                break;
                            }
                            else
                            {
                                // A rule that does not match resets the price to the table price.
                                // If no rule matches, the loop therefore ends on the table price,
                                // the same default Minute_Price uses.
                                Table_Item.Table_Game_Money = (int)Check_Price_Table.Table_Price;
                                Current_Price = Price_Unit;
                            }
                        }
                    }

                    // The running colour is applied once the opening price is known.
                    Table_Item.Text_Foreground = Started_Foreground;


                    // Id_Staff comes from a new LoginWindowViewModels. It is Id_Sale when that is
                    // set, otherwise Id_Login.
                    LoginWindowViewModels Login = new LoginWindowViewModels();
                    // The order opens with Count_Minutes 1 and Price_Game equal to the first
                    // minute's price. End_Time stays unset, which the next call reads as a running
                    // game.
                    Game_Orders New_Game_Order = new Game_Orders
                    {
                        Id_Table = Id_Table,
                        Id_Staff = Login.Id_Sale != null ? Login.Id_Sale : Login.Id_Login,
                        Start_Time = DateTime.Now,
                        Count_Minutes = Counter,
                        Price_Unit = Price_Unit,
                        Price_Game = Current_Price,
                        Created_Date = DateTime.Now
                    };
                    DataProvider.Ins.Data.Game_Orders.Add(New_Game_Order);
                    // The order is saved before the timer starts, so every tick has a stored row
                    // to update.
                    DataProvider.Ins.Data.SaveChanges();

                    // The order is read back as the newest open or unpaid order for this table,
                    // which by Created_Date is the one just added. The tick closure updates this
                    // entity.
                    Game_Orders _Check_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(c => (c.End_Time == null || c.Paid_Date == null) && c.Id_Table == Id_Table)
                                                        .OrderByDescending(c => c.Created_Date).ToList().FirstOrDefault();


                    // Runs every minute on the UI dispatcher. Each tick counts the minute, works out
                    // the price of this minute for the current time and adds it to Price_Game, the
                    // game's running total.
                    DispatcherTimer Dis_Interval = new DispatcherTimer(new TimeSpan(0, 1, 0), DispatcherPriority.Normal, delegate
                    {
                        // An exception inside a tick is swallowed. That minute's update is lost,
                        // but the timer keeps firing.
                        try
                        {
                            // ++Counter changes the captured local, so the count keeps going
                            // across ticks after StartStopTable has returned.
                            _Check_Game_Order.Count_Minutes = ++Counter;
                            // The hh specifier shows only the hours component. So 90 minutes show
                            // as 01:30, but 1500 minutes (25 h) show as 01:00.
                            Table_Item.Table_Timer = TimeSpan.FromMinutes(Counter).ToString(@"hh\:mm");
                            Table_Item.Text_Foreground = Started_Foreground;

                            // The minute count is saved first. Price_Game is then read before this
                            // minute is added, so the second save holds the old total plus one
                            // minute. For example, a total of 5000 and a 100-per-minute band give
                            // 5100.
                            _Check_Game_Order.ModifiedDate = DateTime.Now;
                            int Game_Money = (int)_Check_Game_Order.Price_Game;
                            DataProvider.Ins.Data.Game_Orders.Attach(_Check_Game_Order);
                            DataProvider.Ins.Data.SaveChanges();

                            // This minute's band price is added. The rules are queried again on
                            // every tick, so price changes made while a game runs take effect on
                            // the next minute.
                            Table_Item.Table_Game_Money = Game_Money + Minute_Price(Check_Price_Table, DateTime.Now.TimeOfDay);
                            // The order takes the same running total as the card and is saved a
                            // second time in this tick.
                            _Check_Game_Order.Price_Game = Table_Item.Table_Game_Money;
                            _Check_Game_Order.ModifiedDate = DateTime.Now;
                            DataProvider.Ins.Data.Game_Orders.Attach(_Check_Game_Order);
                            DataProvider.Ins.Data.SaveChanges();

                            // This constructor starts the timer it builds; it is stopped at once,
                            // so it opens no pop-up.
                            DispatcherTimer Paused_Dis_Interval = new DispatcherTimer(new TimeSpan(0, 1, 0), DispatcherPriority.Normal, delegate
                        {
                            try
                            {
                                Pop_Up pop = new Pop_Up()
                                {
                                    DataContext = new Pop_Up_ViewModels(Id_Table)
                                };
                                pop.Show();
                                pop.Topmost = true;
                            }
                            catch (Exception)
                            {

                            }
                        }, Application.Current.Dispatcher);
                            Paused_Dis_Interval.Stop();
                        }
                        catch (Exception)
                        {
                        }
                    }, Application.Current.Dispatcher);
                    Dis_Interval.Start();

                    // The Tag holds the table id. The stop and resume paths use it to find this
                    // timer in List_Timer.
                    Dis_Interval.Tag = Id_Table;
                    List_Timer.Add(Dis_Interval);

                    // The start path sends the table's Mobile_Mac on serial. If the port is
                    // closed, it is opened through ConnectRS232 first, and failures are swallowed.
                    // Thread.Sleep(1000) blocks the calling thread for one second after the write.
                    if (serial.IsOpen)
                    {
                        try
                        {
                            serial.WriteLine(Check_Price_Table.Mobile_Mac);

                            Thread.Sleep(1000);
                        }
                        catch (Exception)
                        {

                        }

                    }
                    else
                    {
                        try
                        {
                            ConnectRS232();
                            serial.WriteLine(Check_Price_Table.Mobile_Mac);

                            Thread.Sleep(1000);
                        }
                        catch (Exception)
                        {
                        }
                    }


                    // If a write on the open serial_timmer fails, the port is reconnected and
                    // written again, then a message box shows the Mobile_Mac and the error. If
                    // that retry also fails, the error leaves this catch and reaches the outer
                    // catch.
                    if (serial_timmer.IsOpen)
                    {
                        try
                        {
                            serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                            Thread.Sleep(1);
                        }
                        catch (Exception exx)
                        {
                            ConnectRS232_Timer();
                            serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                            Thread.Sleep(1);

                            MessageBox.Show("Không gửi dữ liệu đến đồng hồ được - " + Check_Price_Table.Mobile_Mac + "" + exx.Message);
                        }
                    }
                    else
                    {
                        // If serial_timmer is closed, it is connected and then written, and
                        // failures are ignored.
                        try
                        {
                            ConnectRS232_Timer();
                            serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                            Thread.Sleep(1);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {

                    // The Event_Register row is looked up with Id_Customer equal to the open game
                    // order's id. SingleOrDefault throws into the outer catch when more than one
                    // row matches.
                    Event_Register Event_Register = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Check_Table_Start.Id).SingleOrDefault();
                    if (Event_Register != null)
                    {
                        // Id_Event 1 resumes the game. It is reset to 0 here and saved by the
                        // final SaveChanges, so the next toggle of this table stops the game
                        // instead.
                        if (Event_Register.Id_Event == 1)
                        {
                            Event_Register.Id_Event = 0;

                            // The controls return to the same running state a new game gets.
                            Table_Item.Start_Disabled = false;
                            Table_Item.Stop_Disabled = true;

                            if (Table_Item.Active == 1)
                            {
                                Table_Item.Pause_Disabled = true;
                                Table_Item.Pause_Opacity = 1;
                            }

                            Table_Item.Start_Opacity = 0.3f;
                            Table_Item.Stop_Opacity = 1;

                            // Reconnect Table
                            try
                            {
                                // Paused-count timers are tagged with the game order's id, not
                                // with the table id used in List_Timer. Matching timers are
                                // stopped and removed, and any error is ignored.
                                foreach (DispatcherTimer x in List_Counter_Paused_Timmer)
                                {
                                    if ((int)x.Tag == Check_Table_Start.Id)
                                    {
                                        x.Stop();
                                        List_Counter_Paused_Timmer.Remove(x);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            // The stored minute count restores the card's clock.
                            // Count_Minutes.Value throws into the outer catch when the count is
                            // null.
                            TimeSpan newTime = TimeSpan.FromMinutes(Check_Table_Start.Count_Minutes.Value);
                            Table_Item.Table_Timer = newTime.ToString(@"hh\:mm");

                            ObservableCollection<Table_Detail_Prices> List_Pricing_Time = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Check_Price_Table.Id_Table_Type));

                            if (List_Pricing_Time.Count == 0)
                            {
                                Table_Item.Table_Game_Money = Price_Unit;
                            }
                            else
                            {
                                foreach (var Pricing_Time_Item in List_Pricing_Time)
                                {
                                    TimeSpan startTime = Pricing_Time_Item.Start_Time.TimeOfDay;
                                    TimeSpan stopTime = Pricing_Time_Item.End_Time.TimeOfDay;

                                    TimeSpan duration = stopTime - startTime;

                                    TimeSpan Midnight_Offset = new TimeSpan();

                                    if (duration.TotalHours <= 0)
                                    {
                                        duration = stopTime - startTime;
                                        Midnight_Offset = TimeSpan.FromMinutes(Math.Abs(duration.TotalMinutes)) + TimeSpan.FromMinutes(720);
                                    }

                                    if (stopTime < startTime)
                                    {
                                        duration = (stopTime.Add(new TimeSpan(24, 0, 0)));
                                        stopTime = duration.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset.TotalMinutes), 0));
                                    }

                                    TimeSpan Now_Time = DateTime.Now.TimeOfDay;
                                    int Day = Now_Time.Hours;
                                    if (Day >= 0)
                                    {
                                        if (Now_Time <= Pricing_Time_Item.End_Time.TimeOfDay)
                                        {
                                            Now_Time = Now_Time.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset.TotalMinutes), 0));
                                        }
                                    }

                                    if (Now_Time >= startTime && Now_Time <= stopTime)
                                    {
                                        Table_Item.Table_Game_Money = Pricing_Time_Item.Price;

                                        if (Pricing_Time_Item.Price < 0)
                                        {
                                            if (Pricing_Time_Item.Price < 0 && Pricing_Time_Item.Price >= -100)
                                            {
                                                int percent = Math.Abs(Pricing_Time_Item.Price);
                                                double result = (100 - percent) / 100f;

                                                Table_Item.Table_Game_Money = (int)(Check_Price_Table.Table_Price * result);
                                            }
                                            else
                                            {
                                                int result = (int)Check_Price_Table.Table_Price - Math.Abs(Pricing_Time_Item.Price);

                                                Table_Item.Table_Game_Money = result;
                                            }
                                        }
                                        else if (Pricing_Time_Item.Price > 0 && Pricing_Time_Item.Price <= 100)
                                        {
                                            double result = (100 + Math.Abs(Pricing_Time_Item.Price)) / 100f;

                                            Table_Item.Table_Game_Money = (int)(Check_Price_Table.Table_Price * result);
                                        }
                                        else
                                        {
                                            int result = (int)Check_Price_Table.Table_Price + Math.Abs(Pricing_Time_Item.Price);

                                            Table_Item.Table_Game_Money = result;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        Table_Item.Table_Game_Money = (int)Check_Price_Table.Table_Price;
                                    }
                                }
                            }


                            // Show Price game
                            Table_Item.Table_Game_Money = (int)Check_Table_Start.Price_Game;
                            Table_Item.Text_Foreground = Started_Foreground;
                            // Counter continues from the stored minutes. With 45 stored, the next
                            // tick saves 46 and shows 00:46.
                            Counter = Check_Table_Start.Count_Minutes.Value;

                            // The newest open or unpaid order for the table is read again, and the
                            // new timer's ticks update it.
                            Game_Orders _Check_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(
                                    c => (c.End_Time == null || c.Paid_Date == null) && c.Id_Table == Id_Table).OrderByDescending(c => c.Created_Date).ToList().FirstOrDefault();
                            // The tick works the same way as in the start path: one minute is
                            // counted, the count is saved, and then one band price is added to
                            // Price_Game.
                            DispatcherTimer Dis_Interval = new DispatcherTimer(new TimeSpan(0, 1, 0), DispatcherPriority.Normal, delegate
                            {
                                try
                                {
                                    _Check_Game_Order.Count_Minutes = ++Counter;
                                    Table_Item.Table_Timer = TimeSpan.FromMinutes(Counter).ToString(@"hh\:mm");
                                    Table_Item.Text_Foreground = Started_Foreground;

                                    _Check_Game_Order.ModifiedDate = DateTime.Now;
                                    int Game_Money = (int)_Check_Game_Order.Price_Game;
                                    DataProvider.Ins.Data.Game_Orders.Attach(_Check_Game_Order);
                                    DataProvider.Ins.Data.SaveChanges();

                                    Table_Item.Table_Game_Money = Game_Money + Minute_Price(Check_Price_Table, DateTime.Now.TimeOfDay);
                                    _Check_Game_Order.Price_Game = Table_Item.Table_Game_Money;
                                    _Check_Game_Order.ModifiedDate = DateTime.Now;
                                    DataProvider.Ins.Data.Game_Orders.Attach(_Check_Game_Order);
                                    DataProvider.Ins.Data.SaveChanges();

                                    DispatcherTimer Paused_Dis_Interval = new DispatcherTimer(new TimeSpan(0, 1, 0), DispatcherPriority.Normal, delegate
                                    {
                                        try
                                        {
                                            Pop_Up pop = new Pop_Up()
                                            {
                                                DataContext = new Pop_Up_ViewModels(Id_Table)
                                            };
                                            pop.Show();
                                            pop.Topmost = true;
                                        }
                                        catch (Exception)
                                        {

                                        }
                                    }, Application.Current.Dispatcher);
                                    Paused_Dis_Interval.Stop();
                                }
                                catch (Exception)
                                {
                                }
                            }, Application.Current.Dispatcher);

                            // The resumed timer is not in List_Timer yet, so this loop can only
                            // find an older timer for the table. That timer is stopped and
                            // removed, and the break leaves the loop right after the removal.
                            try
                            {
                                foreach (DispatcherTimer x in List_Timer)
                                {
                                    if ((int)x.Tag == Id_Table)
                                    {
                                        x.Stop();
                                        List_Timer.Remove(x);
                                        break;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                            // The resumed timer takes the place of the removed one in List_Timer
                            // under the same table id.
                            Dis_Interval.Start();

                            Dis_Interval.Tag = Id_Table;
                            List_Timer.Add(Dis_Interval);

                            // Resume sends Mobile_Mac to both ports just as a new game does.
                            if (serial.IsOpen)
                            {
                                try
                                {
                                    serial.WriteLine(Check_Price_Table.Mobile_Mac);

                                    Thread.Sleep(1000);
                                }
                                catch (Exception)
                                {

                                }

                            }
                            else
                            {
                                try
                                {
                                    ConnectRS232();
                                    serial.WriteLine(Check_Price_Table.Mobile_Mac);

                                    Thread.Sleep(1000);
                                }
                                catch (Exception)
                                {
                                }
                            }


                            // Unlike the start path, a failed write on the open serial_timmer here
                            // is swallowed, with no retry and no message.
                            if (serial_timmer.IsOpen)
                            {
                                try
                                {
                                    serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                                    Thread.Sleep(1);
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else
                            {
                                try
                                {
                                    ConnectRS232_Timer();
                                    serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                                    Thread.Sleep(1);
                                }
                                catch (Exception)
                                {
                                }
                            }



                        }
                        else
                        {
                            // The controls return to the idle state, the reverse of the start
                            // path.
                            Table_Item.Start_Disabled = true;
                            Table_Item.Stop_Disabled = false;

                            if (Table_Item.Active == 1)
                            {
                                Table_Item.Pause_Disabled = false;
                                Table_Item.Pause_Opacity = 0.3f;
                            }

                            Table_Item.Start_Opacity = 1;
                            Table_Item.Stop_Opacity = 0.3f;

                            try
                            {
                                // Timers with no Tag are skipped. The first timer tagged with this
                                // table id is stopped and removed, and the break leaves the loop
                                // at once, so ticks for this game stop.
                                foreach (DispatcherTimer x in List_Timer)
                                {
                                    if (x.Tag != null)
                                    {
                                        if ((int)x.Tag == Id_Table)
                                        {
                                            x.Stop();
                                            List_Timer.Remove(x);
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }

                            // The stop path writes Table_Mac instead of Mobile_Mac, first to
                            // serial_timmer and then to serial. Each port is reconnected when
                            // closed, and failures are ignored.
                            if (serial_timmer.IsOpen)
                            {
                                try
                                {
                                    serial_timmer.WriteLine(Check_Price_Table.Table_Mac);
                                    Thread.Sleep(1);
                                }
                                catch (Exception)
                                {

                                }

                            }
                            else
                            {
                                try
                                {
                                    ConnectRS232_Timer();
                                    serial_timmer.WriteLine(Check_Price_Table.Table_Mac);
                                    Thread.Sleep(1);
                                }
                                catch (Exception)
                                {

                                }
                            }

                            if (serial.IsOpen)
                            {
                                try
                                {
                                    serial.WriteLine(Check_Price_Table.Table_Mac);

                                    Thread.Sleep(1000);
                                }
                                catch (Exception)
                                {

                                }

                            }
                            else
                            {
                                try
                                {
                                    ConnectRS232();
                                    serial.WriteLine(Check_Price_Table.Table_Mac);

                                    Thread.Sleep(1000);
                                }
                                catch (Exception)
                                {

                                }
                            }

                            Table_Item.Text_Foreground = Ended_Foreground;
                            // Setting End_Time closes the order, so the next toggle of this table
                            // starts a new game. For a game longer than three minutes, only the
                            // final SaveChanges stores this.
                            Check_Table_Start.End_Time = DateTime.Now;

                            // A game of three minutes or fewer is deleted when no unpaid
                            // Ouput_Orders row refers to it. Convert.ToInt32 turns a null count
                            // into 0, which also counts as short.
                            if (Convert.ToInt32(Check_Table_Start.Count_Minutes) <= 3)
                            {
                                // The sort does not change the count. Only whether any unpaid
                                // Ouput_Orders row exists matters here.
                                if (DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Id_Game == Check_Table_Start.Id && c.Paid_Date == null).OrderByDescending(c => c.Created_Date).Count() <= 0)
                                {
                                    DataProvider.Ins.Data.Game_Orders.Remove(Check_Table_Start);
                                    DataProvider.Ins.Data.SaveChanges();

                                    // After the deletion, the card shows the newest remaining open
                                    // or unpaid order for this table, if there is one.
                                    List<Game_Orders> _Check_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(c => (c.End_Time == null || c.Paid_Date == null) && c.Id_Table == Id_Table).OrderByDescending(c => c.Created_Date).ToList();


                                    if (_Check_Game_Order.Count() > 0)
                                    {
                                        Game_Orders Turned_Off_Table = _Check_Game_Order.First();

                                        // Only an order that has ended but is unpaid is shown. An
                                        // order with no End_Time leaves the card unchanged.
                                        if (Turned_Off_Table.End_Time != null)
                                        {
                                            if (Turned_Off_Table.Paid_Date == null)
                                            {
                                                DateTime Yesterday = DateTime.Now.AddDays(-1);
                                                DateTime Start_Yesterday = Yesterday.Date;
                                                Yesterday = Start_Yesterday.Add(Turned_Off_Table.End_Time.Value.TimeOfDay);
                                                TimeSpan Wrap_Days = TimeSpan.FromDays(23);

                                                TimeSpan Countdown = (Turned_Off_Table.End_Time.Value - Turned_Off_Table.Start_Time.Value);
                                                // The duration is rounded up to whole minutes. For
                                                // example, 20:00:00 to 21:30:20 is 90.3 minutes,
                                                // which becomes 91.
                                                int Total_Count_Down_Minutes = (int)Math.Ceiling(Countdown.TotalMinutes);

                                                Table_Item.Table_Timer = TimeSpan.FromMinutes(Total_Count_Down_Minutes).ToString(@"hh\:mm");

                                                Table_Item.Text_Foreground = new BrushConverter().ConvertFrom("#000000") as Brush;

                                                Countdown = (Turned_Off_Table.End_Time.Value - Turned_Off_Table.Start_Time.Value);
                                                int total_count_down_minutes = (int)Math.Ceiling(Countdown.TotalMinutes);
                                                // A negative duration, where the end is before the
                                                // start, takes its text from Yesterday minus the
                                                // start plus Wrap_Days. Yesterday is yesterday's
                                                // date at the order's end time of day.
                                                if (total_count_down_minutes < 0)
                                                {
                                                    total_count_down_minutes = total_count_down_minutes + 1440;

                                                    Table_Item.Table_Timer = (Yesterday - Turned_Off_Table.Start_Time.Value + Wrap_Days).ToString(@"hh\:mm");
                                                }
                                                else
                                                {
                                                    // TotalHours is used so that games of a day or
                                                    // longer keep their hours. For example, 1500 minutes
                                                    // show as 25:00.
                                                    TimeSpan Cal = TimeSpan.FromMinutes(Math.Ceiling((Turned_Off_Table.End_Time.Value - Turned_Off_Table.Start_Time.Value).TotalMinutes));
                                                    Table_Item.Table_Timer = String.Format("{0:00}:{1:00}", (int)Cal.TotalHours, Cal.Minutes);
                                                }

                                                // The card shows the stored total of that order.
                                                Table_Item.Table_Game_Money = (int)Turned_Off_Table.Price_Game;
                                                Table_Item.Text_Foreground = Ended_Foreground;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With no order left, the card returns to 00:00, zero
                                        // money and the default foreground.
                                        Table_Item.Table_Timer = "00:00";
                                        Table_Item.Table_Game_Money = 0;
                                        Table_Item.Text_Foreground = Default_Foreground;
                                    }
                                }
                                else
                                {
                                    // A short game with unpaid Ouput_Orders is kept, and its
                                    // End_Time is saved.
                                    DataProvider.Ins.Data.SaveChanges();
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no Event_Register row, the open game is stopped in the same steps
                        // as the stop path above.
                        Table_Item.Start_Disabled = true;
                        Table_Item.Stop_Disabled = false;

                        if (Table_Item.Active == 1)
                        {
                            Table_Item.Pause_Disabled = false;
                            Table_Item.Pause_Opacity = 0.3f;
                        }

                        Table_Item.Start_Opacity = 1;
                        Table_Item.Stop_Opacity = 0.3f;

                        try
                        {
                            // As in the stop path above, the table's tick timer is found by its
                            // Tag, stopped and removed, and the break leaves the loop right after
                            // the removal.
                            foreach (DispatcherTimer x in List_Timer)
                            {
                                if (x.Tag != null)
                                {
                                    if ((int)x.Tag == Id_Table)
                                    {
                                        x.Stop();
                                        List_Timer.Remove(x);
                                        break;
                                    }
                                }
                            }

                        }
                        catch (Exception)
                        {

                        }

                        // Table_Mac is sent to serial_timmer and then to serial. A closed port is
                        // connected first, and failures are ignored.
                        if (serial_timmer.IsOpen)
                        {
                            try
                            {
                                serial_timmer.WriteLine(Check_Price_Table.Table_Mac);
                                Thread.Sleep(1);
                            }
                            catch (Exception)
                            {

                            }

                        }
                        else
                        {
                            try
                            {
                                ConnectRS232_Timer();
                                serial_timmer.WriteLine(Check_Price_Table.Table_Mac);
                                Thread.Sleep(1);
                            }
                            catch (Exception)
                            {

                            }
                        }

                        if (serial.IsOpen)
                        {
                            try
                            {
                                serial.WriteLine(Check_Price_Table.Table_Mac);

                                Thread.Sleep(1000);
                            }
                            catch (Exception)
                            {

                            }

                        }
                        else
                        {
                            try
                            {
                                ConnectRS232();
                                serial.WriteLine(Check_Price_Table.Table_Mac);

                                Thread.Sleep(1000);
                            }
                            catch (Exception)
                            {

                            }
                        }

                        Table_Item.Text_Foreground = Ended_Foreground;
                        // The order is closed here, and the final SaveChanges stores it when no
                        // earlier save runs.
                        Check_Table_Start.End_Time = DateTime.Now;

                        // The same short-game rule applies: three minutes or fewer, with no unpaid
                        // Ouput_Orders, deletes the order.
                        if (Convert.ToInt32(Check_Table_Start.Count_Minutes) <= 3)
                        {
                            if (DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Id_Game == Check_Table_Start.Id && c.Paid_Date == null).OrderByDescending(c => c.Created_Date).Count() <= 0)
                            {
                                DataProvider.Ins.Data.Game_Orders.Remove(Check_Table_Start);
                                DataProvider.Ins.Data.SaveChanges();

                                // The card then shows the newest remaining open or unpaid order
                                // for this table, if one exists.
                                List<Game_Orders> _Check_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(c => (c.End_Time == null || c.Paid_Date == null) && c.Id_Table == Id_Table).OrderByDescending(c => c.Created_Date).ToList();


                                if (_Check_Game_Order.Count() > 0)
                                {
                                    Game_Orders Turned_Off_Table = _Check_Game_Order.First();

                                    if (Turned_Off_Table.End_Time != null)
                                    {
                                        if (Turned_Off_Table.Paid_Date == null)
                                        {
                                            DateTime Yesterday = DateTime.Now.AddDays(-1);
                                            DateTime Start_Yesterday = Yesterday.Date;
                                            Yesterday = Start_Yesterday.Add(Turned_Off_Table.End_Time.Value.TimeOfDay);
                                            TimeSpan Wrap_Days = TimeSpan.FromDays(23);

                                            TimeSpan Countdown = (Turned_Off_Table.End_Time.Value - Turned_Off_Table.Start_Time.Value);
                                            int Total_Count_Down_Minutes = (int)Math.Ceiling(Countdown.TotalMinutes);

                                            Table_Item.Table_Timer = TimeSpan.FromMinutes(Total_Count_Down_Minutes).ToString(@"hh\:mm");

                                            Table_Item.Text_Foreground = new BrushConverter().ConvertFrom("#000000") as Brush;

                                            Countdown = (Turned_Off_Table.End_Time.Value - Turned_Off_Table.Start_Time.Value);
                                            int total_count_down_minutes = (int)Math.Ceiling(Countdown.TotalMinutes);
                                            // A negative duration uses the Yesterday-based text.
                                            // Otherwise the whole minutes are shown with
                                            // TotalHours, so durations past 24 hours keep their
                                            // hours.
                                            if (total_count_down_minutes < 0)
                                            {
                                                total_count_down_minutes = total_count_down_minutes + 1440;

                                                Table_Item.Table_Timer = (Yesterday - Turned_Off_Table.Start_Time.Value + Wrap_Days).ToString(@"hh\:mm");
                                            }
                                            else
                                            {
                                                TimeSpan Cal = TimeSpan.FromMinutes(Math.Ceiling((Turned_Off_Table.End_Time.Value - Turned_Off_Table.Start_Time.Value).TotalMinutes));
                                                Table_Item.Table_Timer = String.Format("{0:00}:{1:00}", (int)Cal.TotalHours, Cal.Minutes);
                                            }

                                            Table_Item.Table_Game_Money = (int)Turned_Off_Table.Price_Game;
                                            Table_Item.Text_Foreground = Ended_Foreground;
                                        }
                                    }
                                }
                                else
                                {
                                    // With no order left, the card is reset to its idle values.
                                    Table_Item.Table_Timer = "00:00";
                                    Table_Item.Table_Game_Money = 0;
                                    Table_Item.Text_Foreground = Default_Foreground;
                                }
                            }
                            else
                            {
                                // A short game with unpaid Ouput_Orders is kept, and its End_Time
                                // is saved.
                                DataProvider.Ins.Data.SaveChanges();
                            }
                        }
                    }
                }

                // Saves whatever the chosen path left pending, such as End_Time on a longer game
                // or the reset Id_Event after a resume.
                DataProvider.Ins.Data.SaveChanges();
            }
            catch (Exception ex)
            {
                try
                {
                    // Recovery for the case where the table has more than one open order. The
                    // first open order is deleted and the toggle is run again through the command.
                    // With one or no open order, the error is shown with the table id.
                    List<Game_Orders> check_game = DataProvider.Ins.Data.Game_Orders.Where(c => c.End_Time == null && c.Id_Table == Id_Table).ToList();

                    // check_game[0] is whichever open order the query returns first; it is not
                    // chosen by date.
                    if (check_game.Count > 1)
                    {
                        DataProvider.Ins.Data.Game_Orders.Remove(check_game[0]);
                        DataProvider.Ins.Data.SaveChanges();

                        // The same button is passed, so the rerun reads the table id from the same
                        // Tag.
                        Click_Start_Stop_Command.Execute(p);
                    }
                    else
                    {
                        // With one or no open order, the original error is reported together with
                        // the table id.
                        MessageBox.Show(ex.Message + " / " + Id_Table.ToString());
                    }
                }
                catch (Exception exx)
                {
                    // An error raised during the recovery itself is reported the same way.
                    MessageBox.Show(exx.Message + " / " + Id_Table.ToString());
                }
            }
        }
        #endregion
    }
}
