/*
 * Starts, resumes or stops the game on one table when its button is pressed. The table Id comes
 * from the button's Tag, and the table's open Game_Orders row decides which path runs; each path
 * updates the on-screen Cus_Table_Home tile, the database and two serial ports together. With no
 * open game, the code prices the game from the table's base price and any matching time-of-day
 * band, saves a new order, starts a one-minute DispatcherTimer tagged with the table Id, and sends
 * the table's Mobile_Mac on both ports. With an open game whose Event_Register row has Id_Event 1,
 * it resumes: the paused and running timers are replaced by a fresh display timer and Mobile_Mac
 * is sent again. Otherwise it stops: the timers are stopped and removed, Table_Mac is sent,
 * End_Time is set, and a game of at most three minutes with no unpaid output orders is deleted.
 * Exceptions that escape the main body go to a recovery block.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO.Ports;
using System.Management;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Windows;
using System.Threading;

namespace Billiards_Manage_Software.ViewModels
{
    public partial class HomePageViewModels : BaseViewModels
    {
        /// <summary>
        /// p must carry the table Id in its Tag; the same button is passed on again if the recovery
        /// block re-runs the command.
        /// </summary>
        private void StartStopTable_2(Button p)
        {
            DispatcherTimer dt = default(DispatcherTimer);
            //Start Game
            Cus_Table_Home Table_Item = default(Cus_Table_Home);
            // A null Tag converts to 0. A Tag that cannot convert to int throws here, before the
            // try, so that exception is not caught in this method.
            var Id_Table = Convert.ToInt32(p.Tag);

            Table Check_Price_Table;
            Game_Orders Check_Table_Start;
            Event_Register Check_Event;
            Game_Orders _Check_Game_Order;
            int Price_Unit;
            int Counter;
            int Price_Game = 0;
            TimeSpan check;
            try
            {
                // SingleOrDefault returns null when no tile has this Id and throws when several
                // do. A null tile is ignored by the next try but fails at its first use in the
                // main body, which lands in the outer catch.
                Table_Item = List_Table_Item.Where(c => c.Id == Id_Table).SingleOrDefault();
                try
                {
                    // The blink stop and background reset have their own try, so a failure here,
                    // such as a Cus_Background string that BrushConverter cannot parse, is ignored
                    // and the toggle goes on.
                    Table_Item.Blink.Stop();

                    // An empty Cus_Background falls back to the fixed default color; otherwise the
                    // tile's own color string is parsed.
                    if (string.IsNullOrEmpty(Table_Item.Cus_Background))
                    {
                        Table_Item.Backgorund_Color = (SolidColorBrush)new BrushConverter().ConvertFrom("#2F8F9D");
                    }
                    else
                    {
                        Table_Item.Backgorund_Color = (SolidColorBrush)new BrushConverter().ConvertFrom(Table_Item.Cus_Background);
                    }
                }
                catch (Exception e)
                {

                }

                // SingleOrDefault throws when the table has more than one game without End_Time.
                // That exception reaches the outer catch, whose recovery handles exactly that
                // case. Null here means the table is idle and the start path runs.
                Check_Table_Start = DataProvider.Ins.Data.Game_Orders.Where(c => c.End_Time == null && c.Id_Table == Id_Table).SingleOrDefault();

                Check_Price_Table = DataProvider.Ins.Data.Tables.Where(c => c.Id == Id_Table).SingleOrDefault();
                // Club_Info is read with SingleOrDefault, which throws into the outer catch if
                // that table holds more than one row.
                Club_Info Check_Club = DataProvider.Ins.Data.Club_Info.SingleOrDefault();
                // Price_Unit is the table's base price. A missing table or a null Table_Price
                // throws here, so the toggle ends in the outer catch before any SaveChanges.
                Price_Unit = Check_Price_Table.Table_Price.Value;
                Counter = 1;

                // On the start path the tile is set to its running state. The timer text 00:01
                // matches the Count_Minutes of 1 stored in the new order below, and the button
                // flags and opacities take the reverse of the values the stop path sets.
                if (Check_Table_Start == null)
                {
                    Table_Item.Table_Timer = "00:01";
                    Table_Item.Start_Disabled = false;
                    Table_Item.Stop_Disabled = true;
                    // Pause controls change only for tiles whose Active is 1; other tiles keep
                    // their pause state.
                    if (Table_Item.Active == 1)
                    {
                        Table_Item.Pause_Disabled = true;
                        Table_Item.Pause_Opacity = 1.0f;
                    }
                    Table_Item.Start_Opacity = 0.3f;
                    Table_Item.Stop_Opacity = 1.0f;
                    // Bands belong to the table's type: Table_Detail_Prices.Id_Table is compared
                    // with the table's Id_Table_Type, not with the table Id. With no bands the
                    // base price applies unchanged.
                    ObservableCollection<Table_Detail_Prices> Table_Type_Detail = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Check_Price_Table.Id_Table_Type));
                    if (Table_Type_Detail.Count == 0)
                    {
                        Table_Item.Table_Game_Money = Price_Unit;
                        Price_Game = Price_Unit;
                    }
                    else
                    {
                        // The first band whose window holds the current time sets Price_Game and
                        // ends the loop; with no match, the game is priced at Price_Unit.
                        foreach (var item in Table_Type_Detail)
                        {
                            // Only the time of day of each band's DateTime values is used; the
                            // date part plays no role.
                            TimeSpan Start_Time = item.Start_Time.TimeOfDay;
                            TimeSpan End_Time = item.End_Time.TimeOfDay;
                            check = End_Time - Start_Time;
                            var Band_Hours = check.TotalHours;

                            double Midnight_Offset = 0;
                            // A band whose end is not after its start wraps past midnight.
                            // Midnight_Offset becomes the absolute span plus 720. For example, 22:00
                            // to 02:00 gives a span of -1200 minutes, so Midnight_Offset = 1200 +
                            // 720 = 1920.
                            if (Band_Hours <= 0)
                            {
                                check = End_Time - Start_Time;
                                // Equal start and end times also take this branch, with an offset
                                // of 720, but End_Time is only moved by the strict check that
                                // follows.
                                Midnight_Offset = Math.Abs(check.TotalMinutes) + 720;
                            }
                            // For a wrapping band the end is pushed past 24h and then shifted
                            // again by Midnight_Offset. The current time is shifted by the same
                            // amount below, so that both sit on one extended scale.
                            if (End_Time < Start_Time)
                            {
                                check = End_Time.Add(new TimeSpan(24, 0, 0));

                                End_Time = check.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset), 0));
                            }
                            TimeSpan now_min = DateTime.Now.TimeOfDay;
                            // now_min.Hours >= 0 holds for every time of day, so the shift depends
                            // only on whether now is at or before the band's stored end. Tracing
                            // 22:00 to 02:00 with Midnight_Offset 1920: the end becomes 26:00 plus
                            // 1920 minutes, 58:00. At 01:00, now becomes 33:00 and falls inside
                            // 22:00 to 58:00. At 23:00 it stays unshifted and also falls inside.
                            // At 12:00 it stays below 22:00, so the band does not match. For a
                            // band that does not wrap the offset is 0 and nothing moves.
                            if (now_min.Hours >= 0 && now_min <= item.End_Time.TimeOfDay) now_min = now_min.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset), 0));
                            if (now_min >= Start_Time && now_min <= End_Time)
                            {
                                // The raw band Price set here is replaced by every branch below,
                                // so the saved Price_Game is always the computed price.
                                Table_Item.Table_Game_Money = item.Price;
                                Price_Game = item.Price;
                                // item.Price encodes the rule by sign and size, with Table_Price
                                // as the base. From -1 to -100 it is a percent off, below -100 an
                                // amount off, from 1 to 100 a percent added, and above 100 an
                                // amount added. A Price of 0 falls to the last branch and leaves
                                // the base. With a base of 50000, -20 gives 40000, -5000 gives
                                // 45000, 20 gives 60000 and 5000 gives 55000.
                                if (item.Price < 0)
                                {
                                    if (item.Price < 0 && item.Price >= -100)
                                    {
                                        int Price_Percent = Math.Abs(item.Price);
                                        // The fraction is worked out in float and widened to
                                        // double. The product with Table_Price is cast to int,
                                        // which drops any fractional part; -100 gives a factor of
                                        // 0 and a price of 0.
                                        double Calc_Price_Percent = (100 - Price_Percent) / 100.0f;
                                        Table_Item.Table_Game_Money = (int)(Check_Price_Table.Table_Price * Calc_Price_Percent);
                                        Price_Game = (int)(Check_Price_Table.Table_Price * Calc_Price_Percent);
                                    }
                                    else
                                    {
                                        int Calc_Price = Check_Price_Table.Table_Price.Value - Math.Abs(item.Price);
                                        Table_Item.Table_Game_Money = Calc_Price;
                                        Price_Game = Calc_Price;
                                    }
                                }
                                else
                                {
                                    if (item.Price > 0 && item.Price <= 100)
                                    {
                                        double Calc_Price_Percent = (100 + Math.Abs(item.Price)) / 100.0f;
                                        Table_Item.Table_Game_Money = (int)(Check_Price_Table.Table_Price * Calc_Price_Percent);
                                        Price_Game = (int)(Check_Price_Table.Table_Price * Calc_Price_Percent);
                                    }
                                    else
                                    {
                                        int Calc_Price = Check_Price_Table.Table_Price.Value + Math.Abs(item.Price);
                                        Table_Item.Table_Game_Money = Calc_Price;
                                        Price_Game = Calc_Price;
                                    }
                                }
                                // No ordering is applied to the band query, so when bands overlap,
                                // the one the database returns first wins.
                                break;
                            }
                            else
                            {
                                Table_Item.Table_Game_Money = Check_Price_Table.Table_Price.Value;
                                Price_Game = Price_Unit;
                            }
                        }
                    }

                    Table_Item.Text_Foreground = Started_Foreground;
                    // The new order keeps the base price and the band price apart, starts at one
                    // minute, and sets both Start_Time and Created_Date to the current time.
                    Check_Table_Start = new Game_Orders()
                    {
                        Id_Table = Id_Table,
                        Start_Time = DateTime.Now,
                        Count_Minutes = 1,
                        Price_Unit = Price_Unit,
                        Price_Game = Price_Game,
                        Created_Date = DateTime.Now
                    };
                    DataProvider.Ins.Data.Game_Orders.Add(Check_Table_Start);
                    // Saving first makes the new row visible to the query below, which gives the
                    // tick handler a Created_Date to count from.
                    DataProvider.Ins.Data.SaveChanges();
                    // The newest order by Created_Date among this table's open or unpaid orders
                    // goes into _Check_Game_Order, which the timer closure reads on every tick.
                    var _Check_Game_Order_List = DataProvider.Ins.Data.Game_Orders.Where(c => (c.End_Time == null || c.Paid_Date == null) && c.Id_Table == Id_Table).OrderByDescending(c => c.Created_Date);
                    _Check_Game_Order = _Check_Game_Order_List.FirstOrDefault();

                    //END_TIME TIMER
                    dt = new DispatcherTimer(new TimeSpan(0, 1, 0), DispatcherPriority.Normal, delegate
                    {
                        // The tick runs every minute on the application dispatcher, the first one
                        // a minute after start. Any exception inside is swallowed, so a failed
                        // tick leaves the tile as the previous tick left it and the timer keeps
                        // running.
                        try
                        {

                            // Table_Timer is recomputed from the order's Created_Date on each tick
                            // rather than incremented. The ParseExact calls below need this text
                            // in HH:mm form.
                            Table_Item.Table_Timer = dispalyTimeSpan(_Check_Game_Order.Created_Date, "Total_Minutes");

                            // test stays 0 when the table type has no bands, and it is displayed
                            // only for Step 4.
                            var test = 0;
                            Table test_table = (from c in DataProvider.Ins.Data.Tables where c.Id == Id_Table select c).SingleOrDefault();
                            // This picks the band with the earliest Start_Time, or null for a type
                            // without bands, which leaves test at 0.
                            Table_Detail_Prices table_Detail = (from c in DataProvider.Ins.Data.Table_Detail_Prices where c.Id_Table == test_table.Id_Table_Type select c).ToList().DefaultIfEmpty().Aggregate((curMax, x) => (x.Start_Time < curMax.Start_Time ? x : curMax));

                            if (table_Detail != null)
                            {
                                // For the earliest band, test is Count_Minutes moved by the minute
                                // gap between the timer text and that band's Start_Time: the gap
                                // is subtracted when the timer is earlier than the start and added
                                // otherwise. ParseExact with HH:mm accepts hours 00 to 23 only, so
                                // other timer text throws and the tick ends in the catch before
                                // the Step handling.
                                if (TimeSp(DateTime.ParseExact(Table_Item.Table_Timer, "HH:mm", CultureInfo.InvariantCulture)) < TimeSp(table_Detail.Start_Time.TimeOfDay))
                                {
                                    var Calc = (int)((TimeSp(TimeSp(table_Detail.Start_Time.TimeOfDay)) - DateTime.ParseExact(Table_Item.Table_Timer, "HH:mm", CultureInfo.InvariantCulture).TimeOfDay).TotalMinutes);
                                    test = _Check_Game_Order.Count_Minutes.Value - Calc;
                                }
                                else
                                {
                                    var Calc = (int)((TimeSp(DateTime.ParseExact(Table_Item.Table_Timer, "HH:mm", CultureInfo.InvariantCulture).TimeOfDay) - TimeSp(table_Detail.Start_Time.TimeOfDay)).TotalMinutes);
                                    test = _Check_Game_Order.Count_Minutes.Value + Calc;
                                }
                            }

                           

                            // Step is compared as a string. Steps 1 and 4 run Calc_Price, 3 zeroes
                            // the timer text, and any other value leaves only the timer update.
                            if (Table_Item.Step == "1")
                            {
                                Calc_Price();
                            }
                            else if (Table_Item.Step == "3")
                            {
                                Table_Item.Table_Timer = "00:00";
                            }
                           else if (Table_Item.Step == "4")
                            {
                                Calc_Price();
                                // Step 4 also writes the fixed prefix followed by test into
                                // Wind_End_Income.
                                Table_Item.Wind_End_Income = "Nạp : " + test;
                            }
                        }
                        catch (Exception e)
                        {

                        }

                    }, Application.Current.Dispatcher);
                    // Tag is set after Start but still well before the first tick. The Tag holding
                    // the table Id is what the stop and resume paths match in List_Timer to find
                    // and stop this timer.
                    dt.Start();
                    dt.Tag = Id_Table;
                    List_Timer.Add(dt);
                    // The table's Mobile_Mac goes out as one line on the first port, and then this
                    // thread blocks for one second. Write failures are swallowed after the new
                    // order is already saved, so the game runs even if no device received the
                    // line.
                    if (serial.IsOpen)
                    {

                        try
                        {
                            serial.WriteLine(Check_Price_Table.Mobile_Mac);
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch (Exception e)
                        {


                        }

                    }
                    else
                    {

                        try
                        {
                            // When the port is closed, ConnectRS232 is called first. If the port
                            // is still closed after that, WriteLine throws and the catch drops the
                            // send.
                            ConnectRS232();
                            serial.WriteLine(Check_Price_Table.Mobile_Mac);
                            System.Threading.Thread.Sleep(1000);
                        }
                        catch (Exception e)
                        {


                        }
                    }
                    // The second port gets the same Mobile_Mac line with only a 1 ms pause, and
                    // reconnects through ConnectRS232_Timer in the same way.
                    if (serial_timmer.IsOpen)
                    {

                        try
                        {
                            serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                            System.Threading.Thread.Sleep(1);
                        }
                        catch (Exception e)
                        {


                        }

                    }
                    else
                    {

                        try
                        {
                            ConnectRS232_Timer();
                            serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                            System.Threading.Thread.Sleep(1);
                        }
                        catch (Exception e)
                        {


                        }
                    }

                }
                else
                {
                    //Check_Register
                    Check_Event = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Check_Table_Start.Id).SingleOrDefault();
                    #region EVENT REGISTER
                    // Resume path. The event row is matched by Id_Customer against the game
                    // order's Id, and SingleOrDefault throws into the outer catch if several
                    // match. Id_Event 1 marks a paused game; it is reset to 0 here and saved by
                    // the final SaveChanges.
                    if (Check_Event != null && Check_Event.Id_Event == 1)
                    {
                        Check_Event.Id_Event = 0;
                        // The tile returns to the same running state as on the start path.
                        Table_Item.Start_Disabled = false;
                        Table_Item.Stop_Disabled = true;
                        if (Table_Item.Active == 1)
                        {
                            Table_Item.Pause_Disabled = true;
                            Table_Item.Pause_Opacity = 1.0f;
                        }
                        Table_Item.Start_Opacity = 0.3f;
                        Table_Item.Stop_Opacity = 1.0f;
                        try
                        {
                            // Paused timers are tagged with the game order Id, while timers in
                            // List_Timer carry the table Id. This cast has no null check, so a
                            // paused timer with a null Tag throws and, because both loops share
                            // this try, the List_Timer loop is skipped too.
                            foreach (var item in List_Counter_Paused_Timmer)
                            {
                                if ((int)item.Tag == Check_Table_Start.Id)
                                {
                                    item.Stop();
                                    // Each loop breaks right after Remove, so it never advances
                                    // over the changed collection and stops at most one timer.
                                    List_Counter_Paused_Timmer.Remove(item);
                                    break;
                                }
                            }
                            foreach (var item in List_Timer)
                            {
                                // Timers without a Tag are passed over.
                                if (item.Tag != null)
                                    if ((int)item.Tag == Id_Table)
                                    {
                                        item.Stop();
                                        List_Timer.Remove(item);
                                        break;
                                    }
                            }
                        }
                        catch (Exception e)
                        {

                        }
                        // The display is rebuilt from the stored Count_Minutes in hours and
                        // minutes; for example 95 minutes reads 01:35.
                        TimeSpan ts = TimeSpan.FromMinutes((double)Check_Table_Start.Count_Minutes);
                        Table_Item.Table_Timer = ts.ToString(@"hh\:mm");

                        #region FULL PRICE

                        // Band pricing repeats the start path with the same rules and numbers, so
                        // a change to one copy needs the same change here. The result updates
                        // Table_Game_Money on the tile.
                        ObservableCollection<Table_Detail_Prices> Table_Type_Detail = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Check_Price_Table.Id_Table_Type));
                        if (Table_Type_Detail.Count == 0)
                        {
                            Table_Item.Table_Game_Money = Price_Unit;
                            Price_Game = Price_Unit;
                        }
                        else
                        {
                            foreach (var item in Table_Type_Detail)
                            {
                                TimeSpan Start_Time = item.Start_Time.TimeOfDay;
                                TimeSpan End_Time = item.End_Time.TimeOfDay;
                                check = End_Time - Start_Time;
                                var Band_Hours = check.TotalHours;

                                double Midnight_Offset = 0;
                                if (Band_Hours <= 0)
                                {
                                    check = End_Time - Start_Time;
                                    Midnight_Offset = Math.Abs(check.TotalMinutes) + 720;
                                }
                                if (End_Time < Start_Time)
                                {
                                    check = End_Time.Add(new TimeSpan(24, 0, 0));

                                    End_Time = check.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset), 0));
                                }
                                TimeSpan now_min = DateTime.Now.TimeOfDay;
                                if (now_min.Hours >= 0 && now_min <= item.End_Time.TimeOfDay) now_min = now_min.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset), 0));
                                if (now_min >= Start_Time && now_min <= End_Time)
                                {
                                    Table_Item.Table_Game_Money = item.Price;
                                    Price_Game = item.Price;
                                    if (item.Price < 0)
                                    {
                                        if (item.Price < 0 && item.Price >= -100)
                                        {
                                            int Price_Percent = Math.Abs(item.Price);
                                            double Calc_Price_Percent = (100 - Price_Percent) / 100.0f;
                                            Table_Item.Table_Game_Money = (int)(Check_Price_Table.Table_Price * Calc_Price_Percent);
                                            Price_Game = (int)(Check_Price_Table.Table_Price * Calc_Price_Percent);
                                        }
                                        else
                                        {
                                            int Calc_Price = Check_Price_Table.Table_Price.Value - Math.Abs(item.Price);
                                            Table_Item.Table_Game_Money = Calc_Price;
                                            Price_Game = Calc_Price;
                                        }
                                    }
                                    else
                                    {
                                        if (item.Price > 0 && item.Price <= 100)
                                        {
                                            double Calc_Price_Percent = (100 + Math.Abs(item.Price)) / 100.0f;
                                            Table_Item.Table_Game_Money = (int)(Check_Price_Table.Table_Price * Calc_Price_Percent);
                                            Price_Game = (int)(Check_Price_Table.Table_Price * Calc_Price_Percent);
                                        }
                                        else
                                        {
                                            int Calc_Price = Check_Price_Table.Table_Price.Value + Math.Abs(item.Price);
                                            Table_Item.Table_Game_Money = Calc_Price;
                                            Price_Game = Calc_Price;
                                        }
                                    }
                                    break;
                                }
                                else
                                {
                                    Table_Item.Table_Game_Money = Check_Price_Table.Table_Price.Value;
                                    Price_Game = Price_Unit;
                                }
                            }
                        }

                        #endregion
                        Table_Item.Text_Foreground = Started_Foreground;
                        Counter = (int)Check_Table_Start.Count_Minutes;

                        //End_TimeTimer
                        _Check_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(c => (c.End_Time == null || c.Paid_Date == null) && c.Id_Table == Id_Table).OrderByDescending(c => c.Created_Date).FirstOrDefault();
                        // The resumed game gets a fresh one-minute timer that only refreshes
                        // Table_Timer from _Check_Game_Order. Unlike the start path's timer, it
                        // has no try and no Step handling.
                        dt = new DispatcherTimer(new TimeSpan(0, 1, 0), DispatcherPriority.Normal, delegate
                        {
                            Table_Item.Table_Timer = dispalyTimeSpan(_Check_Game_Order.Created_Date, "Total_Minutes");
                        }, Application.Current.Dispatcher);
                        dt.Start();
                        dt.Tag = Id_Table;
                        List_Timer.Add(dt);
                        // Resume sends Mobile_Mac on both ports in the same way as the start path.
                        if (serial.IsOpen)
                        {

                            try
                            {
                                serial.WriteLine(Check_Price_Table.Mobile_Mac);
                                System.Threading.Thread.Sleep(1000);
                            }
                            catch (Exception e)
                            {


                            }

                        }
                        else
                        {

                            try
                            {
                                ConnectRS232();
                                serial.WriteLine(Check_Price_Table.Mobile_Mac);
                                System.Threading.Thread.Sleep(1000);
                            }
                            catch (Exception e)
                            {


                            }
                        }
                        if (serial_timmer.IsOpen)
                        {

                            try
                            {
                                serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                                System.Threading.Thread.Sleep(1);
                            }
                            catch (Exception e)
                            {


                            }

                        }
                        else
                        {

                            try
                            {
                                ConnectRS232_Timer();
                                serial_timmer.WriteLine(Check_Price_Table.Mobile_Mac);
                                System.Threading.Thread.Sleep(1);
                            }
                            catch (Exception e)
                            {


                            }
                        }
                    }
                    else
                    {
                        // On the stop path the tile flags and opacities are set to the reverse of
                        // the running state; Pause values again change only when Active is 1.
                        Table_Item.Start_Disabled = true;
                        Table_Item.Stop_Disabled = false;
                        if (Table_Item.Active == 1)
                        {
                            Table_Item.Pause_Disabled = false;
                            Table_Item.Pause_Opacity = 0.3f;
                        }
                        Table_Item.Start_Opacity = 1.0f;
                        Table_Item.Stop_Opacity = 0.3f;
                        try
                        {
                            // The paused timer for this game order is stopped in its own try, so a
                            // failure there does not prevent the running timer from being stopped
                            // below.
                            foreach (var item in List_Counter_Paused_Timmer)
                            {
                                if ((int)item.Tag == Check_Table_Start.Id)
                                {
                                    item.Stop();
                                    List_Counter_Paused_Timmer.Remove(item);
                                    break;
                                }
                            }
                        }
                        catch (Exception e)
                        {

                        }
                        // This loop is outside any inner try, so a Tag that is not an int throws
                        // into the outer catch before End_Time is set.
                        foreach (var item in List_Timer)
                        {
                            if (item.Tag != null)
                                if ((int)item.Tag == Id_Table)
                                {
                                    item.Stop();
                                    List_Timer.Remove(item);
                                    break;
                                }
                        }
                        // On stop the line sent is Table_Mac rather than Mobile_Mac, and the
                        // second port is written before the first.
                        if (serial_timmer.IsOpen)
                        {

                            try
                            {
                                serial_timmer.WriteLine(Check_Price_Table.Table_Mac);
                                System.Threading.Thread.Sleep(1);
                            }
                            catch (Exception e)
                            {

                            }

                        }
                        else
                        {

                            try
                            {
                                ConnectRS232_Timer();
                                serial_timmer.WriteLine(Check_Price_Table.Table_Mac);
                                System.Threading.Thread.Sleep(1);
                            }
                            catch (Exception e)
                            {

                            }
                        }

                        if (serial.IsOpen)
                        {

                            try
                            {
                                serial.WriteLine(Check_Price_Table.Table_Mac);
                                System.Threading.Thread.Sleep(1000);
                            }
                            catch (Exception e)
                            {


                            }

                        }
                        else
                        {

                            try
                            {
                                ConnectRS232();
                                serial.WriteLine(Check_Price_Table.Table_Mac);
                                System.Threading.Thread.Sleep(1000);
                            }
                            catch (Exception e)
                            {


                            }
                        }
                        // End_Time is set on the tracked entity; it reaches the database through
                        // one of the SaveChanges calls below or the one at the end of the method.
                        Table_Item.Text_Foreground = Ended_Foreground;
                        Check_Table_Start.End_Time = DateTime.Now;
                        #region CHECK REMOVE Game
                        // Convert.ToInt32 turns a null Count_Minutes into 0, so such a game counts
                        // as short. A game of at most three minutes is a candidate for deletion.
                        if (Convert.ToInt32(Check_Table_Start.Count_Minutes) <= 3)
                        {
                            // Only output orders for this game that are still unpaid block the
                            // deletion.
                            var CheckGameStart = DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Paid_Date == null && c.Id_Game == Check_Table_Start.Id).OrderByDescending(c => c.Created_Date);
                            if (CheckGameStart.Count() <= 0)
                            {
                                // With none, the short game is deleted and saved, then the tile is
                                // rebuilt from whichever order is now the latest for this table.
                                DataProvider.Ins.Data.Game_Orders.Remove(Check_Table_Start);
                                DataProvider.Ins.Data.SaveChanges();
                                // Latest remaining open or unpaid order for the table, by
                                // Created_Date.
                                var List_Game = DataProvider.Ins.Data.Game_Orders.Where(c => (c.End_Time == null || c.Paid_Date == null) && c.Id_Table == Id_Table).OrderByDescending(c => c.Created_Date);
                                if (List_Game.Count() > 0)
                                {
                                    Game_Orders Obj_Last_Income = List_Game.First();
                                    // Only an ended but unpaid order is redisplayed. If the latest
                                    // order is still open, the tile keeps the values set above.
                                    if (Obj_Last_Income.End_Time != null && Obj_Last_Income.Paid_Date == null)
                                    {
                                        // Yesterday is yesterday's date at the order's end time of
                                        // day, used only in the negative-duration case below.
                                        var Yesterday = DateTime.Now.AddDays(-1).Date.Add(Obj_Last_Income.End_Time.Value.TimeOfDay);
                                        TimeSpan Wrap_Days = TimeSpan.FromDays(23);
                                        var Calc_ts = Obj_Last_Income.End_Time.Value - Obj_Last_Income.Start_Time.Value;
                                        // This first timer text is the duration rounded up to
                                        // whole minutes; the branch below replaces it.
                                        int check1 = (int)Math.Ceiling(Calc_ts.TotalMinutes);
                                        Table_Item.Table_Timer = TimeSpan.FromMinutes(check1).ToString(@"hh\:mm");
                                        Table_Item.Text_Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
                                        var Calc_gio = Obj_Last_Income.End_Time.Value - Obj_Last_Income.Start_Time.Value;
                                        int Calc_gio_int = (int)Math.Ceiling(Calc_gio.TotalMinutes);
                                        // A negative duration means End_Time is before Start_Time.
                                        // The span from Start_Time to Yesterday is shifted by 23
                                        // days so it is positive when formatted, and hh:mm shows
                                        // only hours and minutes within a day. Example: with a
                                        // start today at 23:00 and an end today at 01:00,
                                        // Yesterday is yesterday at 01:00. The span is minus 46
                                        // hours, and adding 23 days gives 21 days 2 hours, shown
                                        // as 02:00.
                                        if (Calc_gio_int < 0)
                                        {
                                            Calc_gio_int = Calc_gio_int + 1440;
                                            Table_Item.Table_Timer = (Yesterday - Obj_Last_Income.Start_Time.Value).Add(Wrap_Days).ToString(@"hh\:mm");
                                        }
                                        else
                                        {
                                            // For a non-negative duration the minutes are rounded
                                            // up and total hours are printed, so the text can pass
                                            // 24 hours. A duration of 90 minutes 20 seconds
                                            // becomes 91 minutes, shown as 01:31, and 1500 minutes
                                            // shows as 25:00.
                                            var Calc_phut = Obj_Last_Income.End_Time.Value - Obj_Last_Income.Start_Time.Value;
                                            TimeSpan UT = TimeSpan.FromMinutes(Math.Ceiling(Calc_phut.TotalMinutes));
                                            Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)UT.TotalHours, UT.Minutes);

                                        }

                                        // The tile shows the stored Price_Game of that earlier
                                        // order in the ended color.
                                        Table_Item.Table_Game_Money = (int)Obj_Last_Income.Price_Game;
                                        Table_Item.Text_Foreground = Ended_Foreground;
                                    }
                                }
                                else
                                {
                                    // No open or unpaid order remains, so the tile returns to its
                                    // idle display.
                                    Table_Item.Table_Timer = "00:00";
                                    Table_Item.Table_Game_Money = 0;
                                    Table_Item.Text_Foreground = Default_Foreground;
                                }
                            }
                            else
                            {
                                // Unpaid output orders keep the game, and this save stores its
                                // End_Time.
                                DataProvider.Ins.Data.SaveChanges();
                            }
                        }
                        #endregion
                    }
                    #endregion

                }

                // This final save stores whatever the chosen path left pending, such as the reset
                // Id_Event on resume or End_Time when a stopped game ran longer than three
                // minutes.
                DataProvider.Ins.Data.SaveChanges();
            }
            catch (Exception ex)
            {
                try
                {
                    // Recovery path. When more than one open game exists for the table, the first
                    // one is deleted and the command is re-run. This repeats until at most one
                    // remains or another error occurs. Any other failure is shown with the table Id.
                    var List_Game = DataProvider.Ins.Data.Game_Orders.Where(c => c.End_Time == null && c.Id_Table == Id_Table).ToList();
                    if (List_Game.Count > 1)
                    {
                        // List_Game has no ordering, so which of the duplicate open games is
                        // deleted depends on the order the database returns.
                        DataProvider.Ins.Data.Game_Orders.Remove(List_Game[0]);
                        DataProvider.Ins.Data.SaveChanges();
                        Click_Start_Stop_Command_2.Execute(p);
                    }
                    else
                    {
                        MessageBox.Show(ex.Message + " / " + Id_Table.ToString());
                    }
                }
                catch (Exception e)
                {
                    // A failure during recovery is shown to the user, together with the table Id.
                    MessageBox.Show(e.Message + " / " + Id_Table.ToString());
                }

            }
        }
    }
}
