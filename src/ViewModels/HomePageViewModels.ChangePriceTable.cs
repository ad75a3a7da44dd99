/*
 * Bills a table minute by minute while it is open, and closes it otherwise. When the status equals
 * the string compared below, a one-minute DispatcherTimer is started; each tick adds a charge to
 * the table's open game order, chosen from the table type's time-window price rules, and saves it.
 * On any other status, a user with role 1, 2 or 3 ends that order, marks the table free and stops
 * its timer through Stop_Table_Timer. The order and table row are read once per call, and every
 * later tick updates those same objects.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Billiards_Manage_Software.Models;

namespace Billiards_Manage_Software.ViewModels
{
    public partial class HomePageViewModels : BaseViewModels
    {
        public void Change_Price_Table(int Id_Table)
        {
            var Table_Item = List_Table_Item.Where(c => c.Id == Id_Table).FirstOrDefault();

            if (Table_Item.Table_Status == "Đã mở bàn")
            {
                // Pending changes are written first, so the queries below, which run against the
                // database, see them.
                DataProvider.Ins.Data.SaveChanges();
                var Check_Price_Table = DataProvider.Ins.Data.Tables.Where(x => x.Id == Table_Item.Id).FirstOrDefault();
                // The newest order with no End_Time is the running game; each tick adds to its
                // Price_Game.
                var _Check_Game_Order = DataProvider.Ins.Data.Game_Orders.Where(c => c.Id_Table == Table_Item.Id && c.End_Time == null).OrderByDescending(c => c.Id).FirstOrDefault();
                // Counter restarts at zero on every call, so the shown time and the no-rule total
                // count only minutes since this call, while the order's Count_Minutes keeps
                // growing across calls.
                var Counter = 0;
                // Each call starts the table's timer, in place of an earlier one (Keep_Timer).
                // DispatcherTimer ticks on the UI thread, so bound properties can be set directly.
                var timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMinutes(1);
                timer.Tick += delegate
                {
                    Counter++;
                    Table_Item.Table_Timer = TimeSpan.FromMinutes(Counter).ToString(@"hh\:mm");
                    var _Get_Detail_Prices = new ObservableCollection<Table_Detail_Prices>(DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id_Table == Check_Price_Table.Id_Table_Type));

                    if (_Get_Detail_Prices.Count == 0)
                    {
                        // Without rules the total is recomputed, not accumulated: 3 ticks at a
                        // unit price of 500 give 1500.
                        Table_Item.Table_Game_Money = Table_Item.Table_Price_Unit * Counter;
                    }
                    else
                    {
                        // The first rule whose window holds the current time decides this tick's
                        // value.
                        foreach (var item in _Get_Detail_Prices)
                        {

                            var _Start_Time = item.Start_Time.TimeOfDay;
                            var _End_Time = item.End_Time.TimeOfDay;
                            var Calc_Time = _End_Time - _Start_Time;

                            var Count_Min = 0d;

                            // A window whose end is not after its start is read as crossing
                            // midnight; for 22:00–02:00, Calc_Time is −20 h, so Count_Min = 1200 +
                            // 720 = 1920.
                            if (Calc_Time.TotalHours <= 0)
                            {
                                Calc_Time = _End_Time - _Start_Time;
                                Count_Min = Math.Abs(Calc_Time.TotalMinutes) + 720;
                            }


                            if (_End_Time < _Start_Time)
                            {
                                // The end is moved past the start: 02:00 becomes 26:00, then 26:00
                                // plus 1920 minutes gives 58:00.
                                Calc_Time = _End_Time.Add(new TimeSpan(24, 0, 0));
                                _End_Time = Calc_Time.Add(new TimeSpan(0, Convert.ToInt32(Count_Min), 0));
                            }

                            var _Time_Now = DateTime.Now.TimeOfDay;
                            if (_Time_Now.Hours>= 0)
                            {
                                // Times up to the rule's end get the same shift, so 01:00 becomes
                                // 33:00 and falls inside 22:00–58:00, while 12:00 stays and fails
                                // the start check; in a same-day window Count_Min is 0 and nothing
                                // moves.
                                if (_Time_Now <= item.End_Time.TimeOfDay)
                                {
                                    _Time_Now = _Time_Now.Add(new TimeSpan(0, Convert.ToInt32(Count_Min), 0));
                                }
                            }
                             

                            if (_Time_Now >= _Start_Time && _Time_Now <= _End_Time)
                            {
                                // A Price from −100 up to below 0 is a percentage discount: −20 on
                                // a Table_Price of 1000 adds (int)(0.8 × 1000) = 800; below −100
                                // it is subtracted as an amount.
                                if (item.Price < 0)
                                {
                                    if (item.Price < 0 && item.Price >= -100)
                                    {
                                        double _Div = (100 - Math.Abs(item.Price)) / 100f;
                                        Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + (int)(_Div * Check_Price_Table.Table_Price);
                                    }
                                    else
                                    {
                                        var priceAdjusted = Check_Price_Table.Table_Price.Value - Math.Abs(item.Price);
                                        Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + priceAdjusted;
                                    }
                                }
                                else if (item.Price > 0 && item.Price <= 100)
                                {
                                    double _Div = (100 + Math.Abs(item.Price)) / 100f;
                                    Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + (int)(_Div * Check_Price_Table.Table_Price);
                                }
                                else
                                {
                                    var priceAdjusted = Check_Price_Table.Table_Price.Value + Math.Abs(item.Price);
                                    Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + priceAdjusted;
                                }
                                break;
                            }
                            else
                            {
                                // A rule that misses sets the plain Table_Price charge; a later
                                // match overwrites it, so it stands only when no window matches.
                                Table_Item.Table_Game_Money = _Check_Game_Order.Price_Game.Value + Check_Price_Table.Table_Price.Value;
                            }

                            
                        }
                    }

      

                    // Count_Minutes counts ticks and is what the closing branch multiplies.
                    _Check_Game_Order.Price_Game = Table_Item.Table_Game_Money;
                    _Check_Game_Order.Count_Minutes += 1;
                    DataProvider.Ins.Data.SaveChanges();
                };

                timer.Start();
                Keep_Timer(timer, Table_Item.Id);

            }
            else
            {
                var Check_Table_Start = DataProvider.Ins.Data.Game_Orders.Where(c => c.Id_Table == Table_Item.Id && c.End_Time == null).OrderByDescending(c => c.Id).FirstOrDefault();
                var Get_Role = DataProvider.Ins.Data.Users.Where(c => c.Id == Id_User).FirstOrDefault();
            
                // For any other role nothing is changed.
                if (Get_Role.Role == 1 || Get_Role.Role == 2 || Get_Role.Role == 3)
                {

                        Table_Item.Table_Status = "Bàn trống";
                        Check_Table_Start.End_Time = DateTime.Now;
                        Stop_Table_Timer(Table_Item.Id);

                        
                        // For a type without time rules, closing replaces the running total with
                        // minutes × unit price. With zero minutes or with rules, the stored price
                        // is left unchanged.
                        if (Check_Table_Start.Count_Minutes > 0 && !DataProvider.Ins.Data.Table_Detail_Prices.Any(c => c.Id_Table == Table_Item.Id_Table_Type))
                        {
                            // Because Count_Minutes persists across timer restarts and Counter
                            // does not, this total can differ from the last tick's.
                            Check_Table_Start.Price_Game = Check_Table_Start.Count_Minutes * Table_Item.Table_Price_Unit;
                            
                        }

                }
            }
        }
    }
}
