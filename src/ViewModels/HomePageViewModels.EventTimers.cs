/*
 * Runs the home page's timers: a one-minute billing timer that advances a running game order, a
 * 200 ms timer that flashes a table's background, and one-minute counters that store how long a
 * paused order has waited. Set_Timer_Start keeps its working values in the class fields Counter,
 * Table_Item, Check_Price_Table and Price_Unit, and its tick handler reads those fields on every
 * tick, so they hold whatever the latest call set. Both pause methods start Call_Blink first. They
 * then add a counter timer, tagged with the order Id, to List_Counter_Paused_Timmer, and that
 * timer removes itself once the order's event row is gone.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Billiards_Manage_Software.ViewModels
{
    public partial class HomePageViewModels : BaseViewModels
    {
        #region Khai báo biến

        private delegate void UpdateUiTextDelegate(int Id_Table, bool Type);

        #endregion Khai báo biến

        #region Event Timer
        /// <summary>
        /// Resumes billing from the order's stored Count_Minutes, so an order saved at 14 minutes
        /// continues at 15 on the next tick.
        /// </summary>
        public void Set_Timer_Start(Game_Orders _Check_Game_Order)
        {
            Counter = _Check_Game_Order.Count_Minutes.Value;
            Table_Item = List_Table_Item.FirstOrDefault(c => c.Id == _Check_Game_Order.Id_Table);
            Check_Price_Table = Billiards_Manage_Software.Models.DataProvider.Ins.Data.Tables.Where(c => c.Id == Table_Item.Id).SingleOrDefault();
            // Table_Price is the per-minute rate.
            Price_Unit = Check_Price_Table.Table_Price.Value;
            // Delete_Timer runs while Table_Timer still holds the previous instance; the new timer
            // is assigned only after it returns.
            Delete_Timer();
            Table_Timer = new DispatcherTimer();
            Table_Timer.Tick += (c, e) =>
            {
                Counter = Counter + 1;
                var t = TimeSpan.FromMinutes(Counter);
                // The hh specifier prints only the Hours component of the span; for example, 75
                // minutes shows as 01:15.
                Table_Item.Table_Timer = t.ToString(@"hh\:mm");
                // The pricing rules are queried again on every tick, matching each rule's Id_Table
                // against the table's Id_Table_Type.
                var Detail_Price_List = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Check_Price_Table.Id_Table_Type));
                if (Detail_Price_List.Count == 0)
                {
                    // Without rules the total is recomputed from the full minute count: at 1000
                    // per minute, minute 15 gives 15000.
                    Table_Item.Table_Game_Money = Price_Unit * Counter;
                }
                else
                {
                    // The first rule whose window holds the current time sets Table_Game_Money
                    // and ends the loop; with none, the table price is added.
                    foreach (var item in Detail_Price_List)
                    {
                        var dt1 = item.Start_Time.TimeOfDay;
                        var dt2 = item.End_Time.TimeOfDay;
                        // The length is negative when the window crosses midnight and zero when
                        // start equals end.
                        var Cal_Hours = dt2 - dt1;
                        double Round_Hours = Cal_Hours.TotalHours;
                        double Midnight_Offset = 0;
                        // For a rule whose end is at or before its start, Midnight_Offset is the rule's
                        // length in minutes plus 720. For example, 22:00 to 02:00 gives 1200 + 720
                        // = 1920.
                        if (Round_Hours <= 0)
                        {
                            Cal_Hours = dt2 - dt1;
                            Midnight_Offset = Math.Abs(Cal_Hours.TotalMinutes) + 720;
                        }
                        if (dt2 < dt1)
                        {
                            // For 22:00 to 02:00 with the offset 1920, dt2 becomes 02:00 + 24 h +
                            // 32 h = 58:00, so the window runs from 22:00 to 58:00.
                            Cal_Hours = dt2.Add(new TimeSpan(24, 0, 0));
                            dt2 = Cal_Hours.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset), 0));
                        }
                        var Cal_Time_Now = DateTime.Now.TimeOfDay;
                        if (Cal_Time_Now.Hours >= 0)
                        {
                            // The current time is shifted by the same Midnight_Offset as the rule's
                            // end, so both sides of the window check use the same extended scale.
                            if (Cal_Time_Now <= item.End_Time.TimeOfDay)
                            {
                                Cal_Time_Now = Cal_Time_Now.Add(new TimeSpan(0, Convert.ToInt32(Midnight_Offset), 0));
                            }
                        }
                        // Tracing 22:00 to 02:00: at 23:00 the time stays 23:00 and lies inside
                        // 22:00–58:00; at 01:00 it becomes 33:00 and is inside; at 12:00 it stays
                        // 12:00 and lies before dt1. A same-day rule has a zero offset, so this is
                        // a plain range check.
                        if (Cal_Time_Now >= dt1 && Cal_Time_Now <= dt2)
                        {
                            // The sign and size of Price pick the rule. From -100 to below zero it
                            // is a percent discount, below -100 a flat discount, above zero up to
                            // 100 a percent surcharge, and above 100 a flat surcharge. Each result
                            // is added to the running Price_Game.
                            if (item.Price < 0)
                            {
                                if (item.Price < 0 && item.Price >= -100)
                                {
                                    // For example, Price -20 with Table_Price 1000 adds 0.8 × 1000
                                    // = 800 this minute; the cast to int drops any fraction.
                                    double Per_Change = (((100 - (Math.Abs(item.Price))) / 100f));
                                    Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + (int)(Per_Change * Check_Price_Table.Table_Price);
                                }
                                else
                                {
                                    // For example, Price -200 with Table_Price 1000 adds 1000 -
                                    // 200 = 800.
                                    var Reduce_Price = Check_Price_Table.Table_Price.Value - Math.Abs(item.Price);
                                    Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Reduce_Price;
                                }
                            }
                            else if (item.Price > 0 && item.Price <= 100)
                            {
                                // For example, Price 10 with Table_Price 1000 adds 1.1 × 1000 =
                                // 1100.
                                double Per_Change = (((100 + (Math.Abs(item.Price))) / 100f));
                                Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + (int)(Per_Change * Check_Price_Table.Table_Price);
                            }
                            else
                            {
                                // This branch handles Price above 100 and also Price 0, which adds
                                // the plain table price; for example, 250 with 1000 adds 1250.
                                var Plus_Price = Check_Price_Table.Table_Price.Value + Math.Abs(item.Price);
                                Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Plus_Price;
                            }
                            // A match overwrites any default that earlier non-matching rules set,
                            // and break keeps later rules from replacing it.
                            break;
                        }
                        else
                        {
                            // This default stands only if no later rule in the query's order
                            // matches.
                            Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Check_Price_Table.Table_Price.Value;
                        }
                    }
                }
                // Storing the total in Price_Game makes it the base for the next tick's increment,
                // and incrementing Count_Minutes keeps the stored count equal to Counter, which a
                // later Set_Timer_Start reads.
                _Check_Game_Order.Price_Game = Table_Item.Table_Game_Money;
                _Check_Game_Order.Count_Minutes++;
                DataProvider.Ins.Data.SaveChanges();
            };
            // Each one-minute tick adds one minute to Counter.
            Table_Timer.Interval = new TimeSpan(0, 1, 0);
            Table_Timer.Start();
            Keep_Timer(Table_Timer, Table_Item.Id);
        }
        #endregion Event Timer

        #region Event Chuyển Màu Kêu Món
        /// <summary>
        /// Flips the table's background every 200 ms: odd tick counts show the default colour and
        /// even counts show the red call colour, so one full cycle takes 400 ms.
        /// </summary>
        public void Call_Blink(int Id_Table)
        {
            var Table_Item = List_Table_Item.Where(c => c.Id == Id_Table).SingleOrDefault();
            var New_Call = (SolidColorBrush)(new BrushConverter().ConvertFrom("#DB0000"));
            SolidColorBrush Default_Background;
            // An empty Cus_Background falls back to the fixed default colour; any other value is
            // parsed by BrushConverter.
            if (string.IsNullOrEmpty(Table_Item.Cus_Background))
            {
                Default_Background = (SolidColorBrush)(new BrushConverter().ConvertFrom("#2F8F9D")); ;
            }
            else
            {
                Default_Background = (SolidColorBrush)(new BrushConverter().ConvertFrom(Table_Item.Cus_Background));
            }
            int Counter_Blink = 0;
            DispatcherTimer blinkTimer = new DispatcherTimer(new TimeSpan(0, 0, 0, 0, 200)
                    , DispatcherPriority.Normal
                    , delegate
                    {
                        Counter_Blink++;
                        if (Counter_Blink % 2 == 0)
                        {
                            Table_Item.Backgorund_Color = New_Call;
                        }
                        else
                        {
                            Table_Item.Backgorund_Color = Default_Background;
                        }
                    }
                    , Application.Current.Dispatcher);
            // Blink holds the running timer, and it is the only handle this method leaves for
            // stopping it.
            Table_Item.Blink = blinkTimer;
            blinkTimer.Start();
        }
        #endregion Event Chuyển Màu Kêu Món

        #region Event Timer Kiểm Tra Đã Chuyển Khoản Hay Chưa
        /// <summary>
        /// Starts the blink and a one-minute counter of the open order's paused time, which
        /// continues from the count already stored on its event row.
        /// </summary>
        public void Call_Timer_Check_Paused(int Id_Table)
        {
            // Only the table's open order (End_Time null) is read, as an untracked snapshot.
            var Check_Table_Start = DataProvider.Ins.Data.Game_Orders.AsNoTracking().Where(c => c.Id_Table == Id_Table && c.End_Time == null).FirstOrDefault();
            var Table_Item = List_Table_Item.FirstOrDefault(x => x.Id == Id_Table);
            // Id_Staff of the game's event row is the running count of paused minutes.
            var Counter_Paused_Time = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Check_Table_Start.Id).Select(c => c.Id_Staff).FirstOrDefault();
            Call_Blink(Id_Table);
            DispatcherTimer Check_Paused_Timer = new DispatcherTimer();
            Check_Paused_Timer.Tick += (c, e) =>
            {
                // The counter lives in the closure and is read once at start, so each tick adds
                // one to that value, not to the row's current Id_Staff.
                Counter_Paused_Time++;
                // SingleOrDefault throws if more than one event row matches the order.
                var Check_Exits_Event = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Check_Table_Start.Id).SingleOrDefault();
                if (Check_Exits_Event != null)
                {
                    Check_Exits_Event.Id_Staff = Counter_Paused_Time;
                    DataProvider.Ins.Data.SaveChanges();
                }
                else
                {
                    // Once no event row exists, this order's paused timers are stopped and taken
                    // out of the list. Each timer is matched by the order Id held in its Tag.
                    foreach (var item in List_Counter_Paused_Timmer.ToList())
                    {
                        // Every timer tagged with the same order Id is stopped and removed,
                        // including the one running this handler.
                        if (Convert.ToInt32(item.Tag) == Check_Table_Start.Id)
                        {
                            item.Stop();
                            List_Counter_Paused_Timmer.Remove(item);
                        }
                    }
                }
            };
            Check_Paused_Timer.Tag = Check_Table_Start.Id;
            List_Counter_Paused_Timmer.Add(Check_Paused_Timer);
            Check_Paused_Timer.Interval = new TimeSpan(0, 1, 0);
            Check_Paused_Timer.Start();
        }
        #endregion Event Timer

        #region Event Timer Chuyển Sang Trạng Thái Tạm Dừng
        /// <summary>
        /// Works like Call_Timer_Check_Paused, except that it first stops the two given timers when
        /// they are not null; Stop leaves them intact, so they can be started again.
        /// </summary>
        public void Call_Timer_Paused(int Id_Table, DispatcherTimer Timer_Table, DispatcherTimer Timer_Delay)
        {
            // Check_Table_Start is used without a null check, so the table must have an order
            // whose End_Time is null.
            var Check_Table_Start = DataProvider.Ins.Data.Game_Orders.AsNoTracking().Where(c => c.Id_Table == Id_Table && c.End_Time == null).FirstOrDefault();
            var Table_Item = List_Table_Item.FirstOrDefault(x => x.Id == Id_Table);
            var Counter_Paused_Time = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Check_Table_Start.Id).Select(c => c.Id_Staff).FirstOrDefault();
            Call_Blink(Id_Table);
            if (Timer_Table != null)
            {
                Timer_Table.Stop();
            }
            if (Timer_Delay != null)
            {
                Timer_Delay.Stop();
            }
            DispatcherTimer Check_Paused_Timer = new DispatcherTimer();
            // This handler works the same way as the one in Call_Timer_Check_Paused: it saves the
            // paused count every minute and stops and removes its timer once no event row exists.
            Check_Paused_Timer.Tick += (c, e) =>
            {
                Counter_Paused_Time++;
                var Check_Exits_Event = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Check_Table_Start.Id).SingleOrDefault();
                if (Check_Exits_Event != null)
                {
                    Check_Exits_Event.Id_Staff = Counter_Paused_Time;
                    DataProvider.Ins.Data.SaveChanges();
                }
                else
                {
                    foreach (var item in List_Counter_Paused_Timmer.ToList())
                    {
                        if (Convert.ToInt32(item.Tag) == Check_Table_Start.Id)
                        {
                            item.Stop();
                            List_Counter_Paused_Timmer.Remove(item);
                        }
                    }
                }
            };
            Check_Paused_Timer.Tag = Check_Table_Start.Id;
            List_Counter_Paused_Timmer.Add(Check_Paused_Timer);
            Check_Paused_Timer.Interval = new TimeSpan(0, 1, 0);
            Check_Paused_Timer.Start();
        }
        #endregion Event Timer Chuyển Sang Trạng Thái Tạm Dừng
    }
}
