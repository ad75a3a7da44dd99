/*
 * Runs per-table billing clocks. For each table with an open game order (End_Time null, latest
 * Start_Time chosen), a one-minute DispatcherTimer is created. Each tick rebuilds the elapsed-time
 * text, takes a charge from the table type's Table_Detail_Prices windows or the plain Table_Price,
 * adds that charge to the order's Price_Game, adds one to Count_Minutes and saves through
 * DataProvider.Ins.Data. _checkTablesPlaying and _checkTablesPlayingLessPaused scan
 * List_Table_Item inside Task.Run and pass each timer to Keep_Timer on the UI dispatcher; the
 * second subtracts a stored pause count from the shown time. _checkTable handles one table on the
 * calling thread. All three write the shared CountTimers and DataGridItems maps, keyed by table
 * Id.
 */
using Billiards_Manage_Software.Helpers;
using Billiards_Manage_Software.Models;
using System;
using System.Linq;
using System.Windows;

namespace Billiards_Manage_Software.ViewModels
{
    public partial class HomePageViewModels : BaseViewModels
    {
        /// <summary>
        /// The whole scan runs on a thread-pool thread. Only timer creation is pointed at
        /// Application.Current.Dispatcher, and Keep_Timer is marshalled back with Invoke. Each
        /// playing table gets its own timer, whose tick closure captures that table's Table_Item,
        /// order and Table row. Each playing table also gets a "Start" entry in DataGridItems.
        /// Tables with no open order keep only their CountTimers entry.
        /// </summary>
        private async System.Threading.Tasks.Task _checkTablesPlaying()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                foreach (Cus_Table_Home Table_Item in List_Table_Item)
                {
                    // Keeps only the last character of Table_Timer: for "00:05", Remove(0, 4)
                    // leaves "5". An empty Table_Timer gives a count of -1, and Remove then throws
                    // ArgumentOutOfRangeException. A null Table_Timer throws before that, so every
                    // table item needs a non-empty Table_Timer here.
                    CountTimers[Table_Item.Id] = Table_Item.Table_Timer.Remove(0, Table_Item.Table_Timer.Length - 1);
                    // Counter is captured by the tick closure and raised on each tick, but the
                    // time shown in this method is always recomputed from Start_Time.
                    var Counter = 0;
                    // The order entity fetched here is the object the tick closure later mutates
                    // before each SaveChanges call.
                    var Last_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(x => x.Id_Table == Table_Item.Id && x.End_Time == null)
                        .OrderByDescending(x => x.Start_Time)
                        .FirstOrDefault();

                    // Only a table with an open game order gets a timer. The most recent open
                    // order by Start_Time is the one that gets charged.
                    if (Last_Game_Order != null)
                    {
                        // Table_Price on this row is added once per tick, and Id_Table_Type
                        // selects the pricing windows. FirstOrDefault returns null when no row has
                        // this Id, and the tick would then throw on its first read of Table_Price.
                        var Check_Price_Table = DataProvider.Ins.Data.Tables.FirstOrDefault(x => x.Id == Table_Item.Id);

                        DataProvider.Ins.Data.SaveChanges();

                        // DispatcherTimer ticks on the dispatcher it is given. Here it is created
                        // inside Task.Run, so it is given the UI's.
                        var Timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, Application.Current.Dispatcher);
                        // The first tick, and so the first charge, comes one minute after Start,
                        // not at Start. Minutes that passed before this scan are not charged again
                        // here; only each minute from now on is.
                        Timer.Interval = TimeSpan.FromMinutes(1);
                        // Each tick, once a minute, adds one charge to Price_Game and one to
                        // Count_Minutes, then saves.
                        Timer.Tick += (c, e) =>
                        {
                            Counter = Counter + 1;
                            // Elapsed time is measured from the order's Start_Time on every tick,
                            // so a late tick does not make the display drift. Start_Time.Value
                            // throws if Start_Time is null.
                            TimeSpan Time_Count = DateTime.Now - Last_Game_Order.Start_Time.Value;
                            // Ceiling rounds any part minute up, and the int cast then fixes a
                            // whole number. For example, 61.2 minutes gives 62 and 0.3 gives 1. A
                            // Start_Time slightly in the future gives 0 or a negative count.
                            double Minute = (int)Math.Ceiling(Time_Count.TotalMinutes);

                            // Minute is already whole, so this range only catches 0, which is
                            // shown as one minute. Negative values pass through unchanged.
                            if (Minute >= 0 && Minute < 1)
                            {
                                Minute = 1;
                            }

                            TimeSpan _Clock = TimeSpan.FromMinutes(Minute);

                            // Hours are total hours, so a game running past a day keeps counting:
                            // 1565 minutes becomes "26:05".
                            Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)_Clock.TotalHours, _Clock.Minutes);

                            // Tinh Tien
                            var List_Pricing_Time = Billiards_Manage_Software.Models.DataProvider.Ins.Data.Table_Detail_Prices.Where(t => t.Id_Table == Check_Price_Table.Id_Table_Type).ToObservableCollection();

                            // With no windows, the tick adds the plain Table_Price once.
                            // Table_Game_Money is set to the old Price_Game plus the charge, which
                            // equals the new Price_Game, so the card and the order agree after the
                            // tick.
                            if (List_Pricing_Time.Count == 0)
                            {
                                // Không có bảng giá
                                Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value + Check_Price_Table.Table_Price.Value;

                                // The line above already reads Price_Game.Value, so a null
                                // Price_Game throws before this sum is reached.
                                Last_Game_Order.Price_Game = Last_Game_Order.Price_Game + Check_Price_Table.Table_Price.Value;
                            }
                            else
                            {
                                // The first window that holds the current time adds its charge
                                // to Price_Game; with none, the plain rate is added once.
                                foreach (var item in List_Pricing_Time)
                                {
                                    // Only the time-of-day parts of Start_Time and End_Time are
                                    // used and their dates are ignored, so each window repeats
                                    // daily.
                                    TimeSpan StartTime = item.Start_Time.TimeOfDay;
                                    TimeSpan EndTime = item.End_Time.TimeOfDay;

                                    TimeSpan _count = EndTime - StartTime;
                                    double interval = _count.TotalHours;
                                    double Interval_Time = 0;

                                    // A window whose end is not after its start (overnight, or
                                    // equal ends) gets Interval_Time set to its span in minutes
                                    // plus 720. For 22:00 to 02:00 the difference is -20 h, so
                                    // Interval_Time = 1200 + 720 = 1920 minutes. Ordinary windows
                                    // keep 0.
                                    if (interval <= 0)
                                    {
                                        _count = EndTime - StartTime;
                                        Interval_Time = Math.Abs(_count.TotalMinutes) + 720;
                                    }

                                    // Kiem tra xem khao giua case hien tai voi gio bat dau happy hour
                                    if (EndTime < StartTime)
                                    {
                                        // An overnight window's end is pushed past midnight and
                                        // then further by Interval_Time. For 22:00 to 02:00,
                                        // EndTime = 02:00 + 24 h + 32 h = 58 h, which gives a
                                        // check range of 22 h to 58 h.
                                        EndTime = EndTime.Add(new TimeSpan(24, 00, 00))
                                            .Add(new TimeSpan(0, Convert.ToInt32(Interval_Time), 0));
                                    }

                                    // The current time of day is read separately for each window,
                                    // and the order's Start_Time plays no part in it, so the rate
                                    // depends on when the tick fires.
                                    TimeSpan TimeCheck = DateTime.Now.TimeOfDay;

                                    // Nếu mà check = 00:00:00 lập tức cộng nguyên giờ luôn
                                    if (TimeCheck.Hours >= 0)
                                    {
                                        // TimeOfDay is never negative, so only this inner test
                                        // decides. A time at or before the window's raw end gets
                                        // Interval_Time added. At 01:00 with the 22:00 to 02:00
                                        // window, 01:00 + 32 h = 33 h, which is inside 22 h to 58
                                        // h. At 23:00 nothing is added and 23 h is inside. At
                                        // 12:00 neither holds. For a normal window Interval_Time
                                        // is 0, so nothing moves.
                                        if (TimeCheck <= item.End_Time.TimeOfDay)
                                        {
                                            TimeCheck = TimeCheck.Add(new TimeSpan(0, Convert.ToInt32(Interval_Time), 0));
                                        }
                                    }

                                    // Giao dịch trong khung giờ thoả mãn chương trình giảm giá, khuyến mại
                                    if (TimeCheck >= StartTime && TimeCheck <= EndTime)
                                    {
                                        // Giảm giá
                                        if (item.Price < 0)
                                        {
                                            // A Price from -100 up to below 0 is a percentage off.
                                            // Price -20 gives Sale 0.8, so a Table_Price of 1000
                                            // adds 800. The product is cast to int, which drops
                                            // any fraction of a unit.
                                            if (item.Price < 0 && item.Price >= -100)
                                            {
                                                double Sale = (100 - Math.Abs(item.Price)) / 100f;

                                                // Cú pháp giảm giá
                                                Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value
                                                    + (int)(Check_Price_Table.Table_Price.Value * Sale);

                                                Last_Game_Order.Price_Game = Last_Game_Order.Price_Game
                                                    + (int)(Check_Price_Table.Table_Price.Value * Sale);
                                            }
                                            else
                                            {
                                                // Below -100, the value is an amount off instead:
                                                // Price -200 on a Table_Price of 1000 adds 800. An
                                                // amount larger than the rate makes the added charge
                                                // negative.
                                                var Adjusted_Price = Check_Price_Table.Table_Price.Value - Math.Abs(item.Price);

                                                // Cú pháp giảm giá
                                                Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value + Adjusted_Price;

                                                Last_Game_Order.Price_Game = Last_Game_Order.Price_Game + Adjusted_Price;
                                            }
                                        }
                                        // Khuyến mại
                                        else if (item.Price > 0 && item.Price <= 100)
                                        {
                                            // A Price above 0 and up to 100 is a percentage
                                            // surcharge: Price 20 gives 1.2, which turns 1000 into
                                            // 1200 before the int cast.
                                            double Surcharge = (100 + Math.Abs(item.Price)) / 100f;

                                            Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value
                                                + (int)(Check_Price_Table.Table_Price.Value * Surcharge);

                                            Last_Game_Order.Price_Game = Last_Game_Order.Price_Game
                                                + (int)(Check_Price_Table.Table_Price.Value * Surcharge);
                                        }
                                        else
                                        {
                                            // The remaining in-window cases are Price 0 and Price
                                            // above 100. Both add the value as a flat amount, so
                                            // Price 0 charges the plain rate and Price 300 on 1000
                                            // charges 1300.
                                            var Adjusted_Price = Check_Price_Table.Table_Price.Value + Math.Abs(item.Price);

                                            Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value + Adjusted_Price;

                                            Last_Game_Order.Price_Game = Last_Game_Order.Price_Game + Adjusted_Price;
                                        }
                                        // The first window that matches wins, and later windows
                                        // are not checked, so overlapping windows are settled by
                                        // their order in List_Pricing_Time.
                                        break;
                                    }
                                    else if (item == List_Pricing_Time.Last())
                                    {
                                        // Outside every window the plain table rate is added.
                                        Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value
                                            + Check_Price_Table.Table_Price.Value;

                                        // Because a match breaks out of the loop, this branch runs
                                        // only when the last window also failed to match. That
                                        // keeps the plain charge to one per tick.
                                        Last_Game_Order.Price_Game = Last_Game_Order.Price_Game
                                            + Check_Price_Table.Table_Price.Value;
                                    }
                                }
                            }
                            Last_Game_Order.Count_Minutes = Last_Game_Order.Count_Minutes + 1;
                            // Saving on every tick keeps the stored Price_Game at most one tick
                            // behind. The tick runs on the UI dispatcher, so this SaveChanges does
                            // too.
                            DataProvider.Ins.Data.SaveChanges();
                        };
                        Timer.Start();
                        // Invoke is synchronous, so the thread-pool loop waits for Keep_Timer to
                        // return before it moves on to the next table.
                        Application.Current.Dispatcher.Invoke(() => Keep_Timer(Timer, Table_Item.Id));

                        // This replaces any earlier DataGridItems entry for this table with a new
                        // item whose HoldingButtonStatus is "Start", and the write happens from
                        // the thread-pool thread.
                        DataGridItems[Table_Item.Id] = new DataGridItem { HoldingButtonStatus = "Start" };
                    }
                }
            });
        }

        /// <summary>
        /// Uses the same scan and per-minute billing as _checkTablesPlaying, with three
        /// differences. The shown time subtracts Total_Time_Paused minutes. No SaveChanges runs
        /// before the timer is built. CountTimers and the Start button are written only for tables
        /// without an open order.
        /// </summary>
        private async System.Threading.Tasks.Task _checkTablesPlayingLessPaused()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                foreach (Cus_Table_Home Table_Item in List_Table_Item)
                {
                    var Counter = 0;
                    var Last_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(x => x.Id_Table == Table_Item.Id && x.End_Time == null)
                        .OrderByDescending(x => x.Start_Time)
                        .FirstOrDefault();

                    if (Last_Game_Order != null)
                    {
                        Table Check_Price_Table = DataProvider.Ins.Data.Tables.FirstOrDefault(x => x.Id == Table_Item.Id);
                        // Total_Time_Paused is the Id_Staff of the first Event_Register row whose
                        // Id_Customer equals this order's Id, converted to int. It is read once
                        // here, not on each tick. With no matching row, FirstOrDefault yields a
                        // default value, Convert.ToInt32 gives 0, and nothing is subtracted.
                        int Total_Time_Paused = Convert.ToInt32(DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Last_Game_Order.Id).Select(c => c.Id_Staff).FirstOrDefault());

                        var Timer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, Application.Current.Dispatcher);
                        Timer.Interval = TimeSpan.FromMinutes(1);
                        Timer.Tick += (c, e) =>
                        {
                            Counter = Counter + 1;
                            TimeSpan Time_Count = DateTime.Now - Last_Game_Order.Start_Time.Value;
                            // Paused minutes are subtracted before rounding up. An order started
                            // 90.5 minutes ago with Total_Time_Paused 15 gives Ceiling(75.5) = 76,
                            // shown as "01:16". A pause total larger than the elapsed time gives a
                            // negative Minute, which the check below leaves as it is.
                            double Minute = (int)Math.Ceiling(Time_Count.TotalMinutes - Total_Time_Paused);

                            if (Minute >= 0 && Minute < 1)
                            {
                                Minute = 1;
                            }

                            TimeSpan _Clock = TimeSpan.FromMinutes(Minute);

                            // Dem so phut
                            Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)_Clock.TotalHours, _Clock.Minutes);

                            // Tinh Tien
                            var List_Pricing_Time = Billiards_Manage_Software.Models.DataProvider.Ins.Data.Table_Detail_Prices.Where(t => t.Id_Table == Check_Price_Table.Id_Table_Type).ToObservableCollection();

                            // From here to the save, the window tests, Price bands and single
                            // charge per tick match _checkTablesPlaying.
                            if (List_Pricing_Time.Count == 0)
                            {
                                // Không có bảng giá
                                Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value + Check_Price_Table.Table_Price.Value;

                                Last_Game_Order.Price_Game = Last_Game_Order.Price_Game + Check_Price_Table.Table_Price.Value;
                            }
                            else
                            {
                                foreach (var item in List_Pricing_Time)
                                {
                                    TimeSpan StartTime = item.Start_Time.TimeOfDay;
                                    TimeSpan EndTime = item.End_Time.TimeOfDay;

                                    TimeSpan _count = EndTime - StartTime;
                                    double interval = _count.TotalHours;
                                    double Interval_Time = 0;

                                    if (interval <= 0)
                                    {
                                        _count = EndTime - StartTime;
                                        Interval_Time = Math.Abs(_count.TotalMinutes) + 720;
                                    }

                                    // Kiem tra xem khao giua case hien tai voi gio bat dau happy hour
                                    if (EndTime < StartTime)
                                    {
                                        // This is the same overnight stretch as in the other scan,
                                        // built from the window's own EndTime, so 22:00 to 02:00
                                        // is checked against 22 h to 58 h.
                                        EndTime = EndTime.Add(new TimeSpan(24, 00, 00))
                                            .Add(new TimeSpan(0, Convert.ToInt32(Interval_Time), 0));
                                    }

                                    TimeSpan TimeCheck = DateTime.Now.TimeOfDay;

                                    // Nếu mà check = 00:00:00 lập tức cộng nguyên giờ luôn
                                    if (TimeCheck.Hours >= 0)
                                    {
                                        if (TimeCheck <= item.End_Time.TimeOfDay)
                                        {
                                            TimeCheck = TimeCheck.Add(new TimeSpan(0, Convert.ToInt32(Interval_Time), 0));
                                        }
                                    }

                                    // Giao dịch trong khung giờ thoả mãn chương trình giảm giá, khuyến mại
                                    if (TimeCheck >= StartTime && TimeCheck <= EndTime)
                                    {
                                        // Giảm giá
                                        if (item.Price < 0)
                                        {
                                            // These are the same bands as before: Price -20 takes
                                            // 20 percent off, and a Price below -100 subtracts the
                                            // amount itself.
                                            if (item.Price < 0 && item.Price >= -100)
                                            {
                                                double Sale = (100 - Math.Abs(item.Price)) / 100f;

                                                // Cú pháp giảm giá
                                                Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value
                                                    + (int)(Check_Price_Table.Table_Price.Value * Sale);

                                                Last_Game_Order.Price_Game = Last_Game_Order.Price_Game
                                                    + (int)(Check_Price_Table.Table_Price.Value * Sale);
                                            }
                                            else
                                            {
                                                var Adjusted_Price = Check_Price_Table.Table_Price.Value - Math.Abs(item.Price);

                                                // Cú pháp giảm giá
                                                Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value + Adjusted_Price;

                                                Last_Game_Order.Price_Game = Last_Game_Order.Price_Game + Adjusted_Price;
                                            }
                                        }
                                        // Khuyến mại
                                        else if (item.Price > 0 && item.Price <= 100)
                                        {
                                            double Surcharge = (100 + Math.Abs(item.Price)) / 100f;

                                            Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value
                                                + (int)(Check_Price_Table.Table_Price.Value * Surcharge);

                                            Last_Game_Order.Price_Game = Last_Game_Order.Price_Game
                                                + (int)(Check_Price_Table.Table_Price.Value * Surcharge);
                                        }
                                        else
                                        {
                                            var Adjusted_Price = Check_Price_Table.Table_Price.Value + Math.Abs(item.Price);

                                            Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value + Adjusted_Price;

                                            Last_Game_Order.Price_Game = Last_Game_Order.Price_Game + Adjusted_Price;
                                        }
                                        // As in the other scan, the first matching window charges
                                        // and ends the loop.
                                        break;
                                    }
                                    else if (item == List_Pricing_Time.Last())
                                    {
                                        Table_Item.Table_Game_Money = Last_Game_Order.Price_Game.Value
                                            + Check_Price_Table.Table_Price.Value;

                                        Last_Game_Order.Price_Game = Last_Game_Order.Price_Game
                                            + Check_Price_Table.Table_Price.Value;
                                    }
                                }
                            }
                            Last_Game_Order.Count_Minutes = Last_Game_Order.Count_Minutes + 1;
                            // Total_Time_Paused changes only Table_Timer. The charge and
                            // Count_Minutes still advance once on every tick.
                            DataProvider.Ins.Data.SaveChanges();
                        };
                        Timer.Start();
                        // Keep_Timer goes through Dispatcher.Invoke, but unlike
                        // _checkTablesPlaying, no DataGridItems entry is written for a table that
                        // has an open order.
                        Application.Current.Dispatcher.Invoke(() => Keep_Timer(Timer, Table_Item.Id));
                    }
                    else
                    {
                        // A table with no open game order gets no timer, only its count text and
                        // a Start button.
                        CountTimers[Table_Item.Id] = Table_Item.Table_Timer.Remove(0, Table_Item.Table_Timer.Length - 1);
                        // Ngược lại trạng thái khác null thì vào click sang button
                        DataGridItems[Table_Item.Id] = new DataGridItem { HoldingButtonStatus = "Start" };
                    }
                }
            });
        }

        /// <summary>
        /// Starts the billing timer for the one table whose Id is Id_Table, on the calling thread.
        /// There is no await, so the method finishes synchronously and returns a completed Task.
        /// The parameterless DispatcherTimer constructor binds to the current thread's dispatcher,
        /// so ticks run on whatever thread calls this. If no item has that Id, Table_Item is null
        /// and the next line throws NullReferenceException.
        /// </summary>
        private async System.Threading.Tasks.Task _checkTable(int Id_Table)
        {
            var Table_Item = List_Table_Item.FirstOrDefault(c => c.Id == Id_Table);

            // Uses the same last-character trim of Table_Timer as the scans. It runs before the
            // order lookup, so it happens whether or not the table is playing.
            CountTimers[Table_Item.Id] = Table_Item.Table_Timer.Remove(0, Table_Item.Table_Timer.Length - 1);

            var Counter = 0;
            var _Check_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(x => x.Id_Table == Table_Item.Id && x.End_Time == null)
                .OrderByDescending(x => x.Start_Time)
                .FirstOrDefault();
            if (_Check_Game_Order != null)
            {
                var Check_Price_Table = DataProvider.Ins.Data.Tables.FirstOrDefault(x => x.Id == Table_Item.Id);

                DataProvider.Ins.Data.SaveChanges();

                // Ghi giờ bắt đầu chạy bàn
                DateTime Start_Time = _Check_Game_Order.Start_Time.Value;
                DateTime Now_Time = DateTime.Now;
                TimeSpan Time_Count;

                Time_Count = Now_Time - Start_Time;
                // Counter starts at the whole elapsed minutes, truncated. An order started 47.8
                // minutes ago gives 47, and the first tick a minute later shows 48 as "00:48".
                // After that, the shown time counts ticks rather than re-reading Start_Time.
                Counter = (int)Time_Count.TotalMinutes;

                var Timer = new System.Windows.Threading.DispatcherTimer();
                Timer.Interval = TimeSpan.FromMinutes(1);
                Timer.Tick += (c, e) =>
                {
                    // Each one-minute tick adds a minute to Counter.
                    Counter = Counter + 1;
                    TimeSpan _clock = TimeSpan.FromMinutes(Counter);

                    Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)_clock.TotalHours, _clock.Minutes);

                    // TotalSeconds truncated to int is 0 only during the first second after
                    // midnight, so Check_Weather runs only on a tick that falls inside that
                    // second.
                    if ((int)DateTime.Now.TimeOfDay.TotalSeconds == 0)
                    {
                        Check_Weather();
                    }

                    // CountTimers is refreshed on each tick from Clock(Counter), whereas the scans
                    // set it only once.
                    CountTimers[Table_Item.Id] = Clock(Counter);

                    // Tinh Tien
                    var List_Pricing_Time = Billiards_Manage_Software.Models.DataProvider.Ins.Data.Table_Detail_Prices.Where(t => t.Id_Table == Table_Item.Id_Table_Type).ToObservableCollection();

                    // The window list here is selected with the card's Table_Item.Id_Table_Type.
                    // The empty-list charge follows the same rule as in the scans.
                    if (List_Pricing_Time.Count == 0)
                    {
                        // Không có bảng giá
                        Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Check_Price_Table.Table_Price.Value;

                        _Check_Game_Order.Price_Game = _Check_Game_Order.Price_Game + Check_Price_Table.Table_Price.Value;
                    }
                    else
                    {
                        foreach (var item in List_Pricing_Time)
                        {
                            TimeSpan StartTime = item.Start_Time.TimeOfDay;
                            TimeSpan EndTime = item.End_Time.TimeOfDay;

                            TimeSpan _count = EndTime - StartTime;
                            double Interval = _count.TotalHours;
                            double Interval_Time = 0;

                            if (Interval <= 0)
                            {
                                _count = EndTime - StartTime;
                                Interval_Time = Math.Abs(_count.TotalMinutes) + 720;
                            }

                            // Kiem tra xem khao giua case hien tai voi gio bat dau happy hour
                            if (EndTime < StartTime)
                            {
                                // Here an overnight window's end is built from StartTime, not
                                // EndTime. For 22:00 to 02:00 with Interval_Time at 1920 minutes,
                                // EndTime = 22 h + 24 h + 32 h = 78 h. That gives a check range of
                                // 22 h to 78 h, instead of the 22 h to 58 h used by the scans.
                                EndTime = StartTime.Add(new TimeSpan(24, 00, 00))
                                    .Add(new TimeSpan(0, Convert.ToInt32(Interval_Time), 0));
                            }

                            TimeSpan TimeCheck = DateTime.Now.TimeOfDay;

                            //Nếu mà check = 00:00:00 lập tức cộng nguyên giờ luôn. 
                            if (TimeCheck.Hours >= 0)
                            {
                                // The shift still compares against the window's raw End_Time. At
                                // 01:00, 01:00 + 32 h = 33 h, which falls inside 22 h to 78 h.
                                if (TimeCheck <= item.End_Time.TimeOfDay)
                                {
                                    TimeCheck = TimeCheck.Add(new TimeSpan(0, Convert.ToInt32(Interval_Time), 0));
                                }
                            }

                            // Giao dịch trong khung giờ thoả mãn chương trình giảm giá, khuyến mại
                            if (TimeCheck >= StartTime && TimeCheck <= EndTime)
                            {
                                // Giảm giá
                                if (item.Price < 0)
                                {
                                    if (item.Price < 0 && item.Price >= -100)
                                    {
                                        // Sale is computed in double. Price -20 gives 0.8, so a
                                        // Table_Price of 1000 adds 800 after the int cast.
                                        double Sale = ((double)(100 - Math.Abs(item.Price))) / 100;

                                        // Cú pháp giảm giá
                                        Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value
                                            + (int)(Check_Price_Table.Table_Price.Value * Sale);

                                        _Check_Game_Order.Price_Game = _Check_Game_Order.Price_Game
                                            + (int)(Check_Price_Table.Table_Price.Value * Sale);
                                    }
                                    else
                                    {
                                        var Adjusted_Price = Check_Price_Table.Table_Price.Value - Math.Abs(item.Price);

                                        // Cú pháp giảm giá
                                        Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Adjusted_Price;

                                        _Check_Game_Order.Price_Game = _Check_Game_Order.Price_Game + Adjusted_Price;
                                    }
                                }
                                // Khuyến mại
                                else if (item.Price > 0 && item.Price <= 100)
                                {
                                    // Price 20 gives Surcharge 1.2, so a Table_Price of 1000
                                    // charges 1200.
                                    double Surcharge = ((double)(100 + Math.Abs(item.Price))) / 100;

                                    Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value
                                        + (int)(Check_Price_Table.Table_Price.Value * Surcharge);

                                    _Check_Game_Order.Price_Game = _Check_Game_Order.Price_Game
                                        + (int)(Check_Price_Table.Table_Price.Value * Surcharge);
                                }
                                else
                                {
                                    var Adjusted_Price = Check_Price_Table.Table_Price.Value + Math.Abs(item.Price);

                                    Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Adjusted_Price;

                                    _Check_Game_Order.Price_Game = _Check_Game_Order.Price_Game + Adjusted_Price;
                                }
                                break;
                            }
                            else if (item == List_Pricing_Time.Last())
                            {
                                Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value
                                    + Check_Price_Table.Table_Price.Value;

                                _Check_Game_Order.Price_Game = _Check_Game_Order.Price_Game
                                    + Check_Price_Table.Table_Price.Value;
                            }
                        }
                    }


                    // As in the scans, Count_Minutes and Price_Game move by one tick's worth and
                    // are saved together.
                    _Check_Game_Order.Count_Minutes = _Check_Game_Order.Count_Minutes + 1;
                    DataProvider.Ins.Data.SaveChanges();
                };
                Timer.Start();
                // Keep_Timer is called directly rather than through Dispatcher.Invoke, so it runs
                // on whatever thread called _checkTable.
                Keep_Timer(Timer, Table_Item.Id);
            }
            else
            {
                // Ngược lại trạng thái khác null thì vào click sang button
                DataGridItems[Table_Item.Id] = new DataGridItem { HoldingButtonStatus = "Start" };
            }
        }
    }
}
