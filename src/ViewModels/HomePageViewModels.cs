using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using Billiards_Manage_Software.Models;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Controls;
using AutoUpdaterDotNET;
using System.Windows;
using System.IO.Ports;
using System.Management;

namespace Billiards_Manage_Software.ViewModels
{
    public partial class HomePageViewModels : BaseViewModels
    {
        private void nk(object p)
        {
            try
            {
                AutoUpdater.RunUpdateAsAdmin = true;
                AutoUpdater.Start("http://updates.example/ftp/Billiards_Manage_Software/updates/AutoUpdate.xml");
                AutoUpdater.RunUpdateAsAdmin = true;
                AutoUpdater.Mandatory = true;
                AutoUpdater.UpdateMode = Mode.Forced;
               
                AutoUpdater.ApplicationExitEvent += AutoUpdater_ApplicationExitEvent;
                ConnectRS232();
                ConnectRS232_Timer();
                isLoaded = true;
                var q = new ObservableCollection<Table>();
                q = new ObservableCollection<Table>(DataProvider.Ins.Data.Tables);


                List_Table_Item = new ObservableCollection<Cus_Table_Home>();
                try
                {
                    foreach (var item in List_Timer)
                    {
                        item.Stop();
                    }
                }
                catch (Exception)
                {

                }
                List_Timer = new List<DispatcherTimer>();
                List_Timer_Table = new List<TextBlock>();
                int i = 0;
                var defaultcolor = (SolidColorBrush)new BrushConverter().ConvertFrom("#2F8F9D");


                foreach (var item in q)
                {
                    i++;
                    var Timer = new DispatcherTimer();
                    var Table_Item = new Cus_Table_Home();
                    Table_Item.Pause_Disabled = false;
                    Table_Item.Pause_Opacity = 0.3f;
                    Table_Item.Cus_Background = item.Background_Color;
                    Table_Item.Active = item.Active;
                    if (item.Background_Color == null || item.Background_Color == "#2F8F9D")
                    {
                        Table_Item.Backgorund_Color = defaultcolor;
                    }
                    else
                    {
                        Table_Item.Backgorund_Color = (SolidColorBrush)new BrushConverter().ConvertFrom(item.Background_Color);
                    }
                    var Order_List = DataProvider.Ins.Data.Game_Orders.Where(c => (c.End_Time == null||c.Paid_Date==null) && c.Id_Table == item.Id).OrderByDescending(c => c.Created_Date).ToList();
                    var Ouput_List = DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Paid_Date == null && c.Id_Table == item.Id).OrderByDescending(c => c.Created_Date).ToList();


                    if (Order_List.Count() > 0)
                    {
                        Table_Item.Start_Disabled = false;
                        Table_Item.Stop_Disabled = true;
                        if (Table_Item.Active == 1)
                        {
                            Table_Item.Pause_Disabled = true;
                            Table_Item.Pause_Opacity = 1f;
                        }
                        Table_Item.Start_Opacity = 0.3f;
                        Table_Item.Stop_Opacity = 1f;
                        var Last_Game_Order = Order_List.First();
                        if (Last_Game_Order.End_Time == null)
                        {
                            if (Last_Game_Order.Paid_Date == null)
                            {
                                var Last_Event = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Last_Game_Order.Id).SingleOrDefault();
                                if (Last_Event != null && Last_Event.Id_Event == 1)
                                {
                                    Table_Item.Start_Disabled = true;
                                    Table_Item.Stop_Disabled = false;
                                    if (Table_Item.Active == 1)
                                    {
                                        Table_Item.Pause_Disabled =false;
                                        Table_Item.Pause_Opacity =0.3f;
                                    }
                                    Table_Item.Start_Opacity = 1f;
                                    Table_Item.Stop_Opacity = 0.3f;
                                    int number_minutes = (int)Last_Game_Order.Count_Minutes;
                                    int hour = number_minutes / 60;
                                    int minutes = number_minutes % 60;
                                    Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", hour, minutes);
                                    Table_Item.Text_Foreground = Default_Foreground;
                                }
                                else if (Last_Event != null && Last_Event.Id_Event == 0)
                                {
                                    var Counter_class = new Class_Timer(this, Last_Game_Order);
                                    Counter_class.Total_Time_Paused = (int)Math.Ceiling((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes) - (int)Last_Game_Order.Count_Minutes;
                                    Last_Event.Id_Staff = Counter_class.Total_Time_Paused;
                                    Counter_class.Counter = (int)Math.Ceiling((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes) - Counter_class.Total_Time_Paused;
                                    if (Counter_class.Counter != Last_Game_Order.Count_Minutes)
                                    {
                                        int difference = Counter_class.Counter - (int)Last_Game_Order.Count_Minutes;
                                        if (difference > 1)
                                        {
                                            Last_Game_Order.Price_Game = Last_Game_Order.Price_Game + difference * item.Table_Price;
                                            Last_Game_Order.Count_Minutes = Counter_class.Counter;
                                            DataProvider.Ins.Data.SaveChanges();
                                        }
                                    }

                                    if (Counter_class.Counter < 1 && Counter_class.Counter >= 0)
                                    {
                                        Table_Item.Table_Timer = "00:01";

                                    }
                                    else if (Counter_class.Counter >= 1)
                                    {
                                        var test = TimeSpan.FromMinutes((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes - Counter_class.Total_Time_Paused);
                                        Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)test.TotalHours, test.Minutes);
                                    }
                                    else if (Counter_class.Counter < 0)
                                    {
                                        var Temp_Time = TimeSpan.FromDays(23);
                                        var Temp_Time_Paused = TimeSpan.FromMinutes(-Counter_class.Total_Time_Paused);
                                        Table_Item.Table_Timer = ((DateTime.Now - Last_Game_Order.Start_Time.Value).Add(Temp_Time_Paused).Add(Temp_Time)).ToString("hh\\:mm");
                                    }
                                    if (Counter_class.Counter < 1 && Counter_class.Counter >= 0)
                                    {
                                        Counter_class.Counter = 1;

                                    }
                                    else if (Counter_class.Counter >= 1)
                                    {
                                        Counter_class.Counter = Counter_class.Counter;
                                    }
                                    else if (Counter_class.Counter < 0)
                                    {
                                        Counter_class.Counter = Counter_class.Counter + 1440;
                                    }

                                    var Each_Timer = new DispatcherTimer(TimeSpan.FromSeconds((60)), DispatcherPriority.Normal, Counter_class.UpdateTime, Application.Current.Dispatcher);
                                    Each_Timer.Tag = item.Id;
                                    Each_Timer.Start();
                                    List_Timer.Add(Each_Timer);
                                    Table_Item.Text_Foreground = Started_Foreground;
                                    Table_Item.Table_Game_Money = (int)Last_Game_Order.Price_Game;
                                    Table_Item.Type = 1;
                                }
                                else
                                {
                                    Table_Item.Start_Disabled = false;
                                    Table_Item.Stop_Disabled = true;
                                    if (Table_Item.Active == 1)
                                    {
                                        Table_Item.Pause_Disabled = true;
                                        Table_Item.Pause_Opacity = 1f;
                                    }
                                    Table_Item.Start_Opacity = 0.3f;
                                    Table_Item.Stop_Opacity = 1f;
                                    var Counter_class = new Class_Timer(this, Last_Game_Order);
                                    Counter_class.Counter = (int)Math.Ceiling((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes);
                                    if (Counter_class.Counter != Last_Game_Order.Count_Minutes)
                                    {
                                        int difference = Counter_class.Counter - (int)Last_Game_Order.Count_Minutes;
                                        if (difference > 1)
                                        {
                                            Last_Game_Order.Price_Game = Last_Game_Order.Price_Game + difference * item.Table_Price;
                                            Last_Game_Order.Count_Minutes = Counter_class.Counter;
                                            DataProvider.Ins.Data.SaveChanges();
                                        }
                                    }
                                    if (Counter_class.Counter < 1 && Counter_class.Counter >= 0)
                                    {
                                        Table_Item.Table_Timer = "00:01";

                                    }
                                    else if (Counter_class.Counter >= 1)
                                    {
                                        var test = TimeSpan.FromMinutes((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes);
                                        Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)test.TotalHours, test.Minutes);
                                    }
                                    else if (Counter_class.Counter < 0)
                                    {
                                        var Temp_Time = TimeSpan.FromDays(23);
                                        Table_Item.Table_Timer = ((DateTime.Now - Last_Game_Order.Start_Time.Value).Add(Temp_Time)).ToString("hh\\:mm");
                                    }
                                    if (Counter_class.Counter < 1 && Counter_class.Counter >= 0)
                                    {
                                        Counter_class.Counter = 1;

                                    }
                                    else if (Counter_class.Counter >= 1)
                                    {
                                        Counter_class.Counter = Counter_class.Counter;
                                    }
                                    else if (Counter_class.Counter < 0)
                                    {
                                        Counter_class.Counter = Counter_class.Counter + 1440;
                                    }

                                    var Each_Timer = new DispatcherTimer(TimeSpan.FromSeconds((60)), DispatcherPriority.Normal, Counter_class.UpdateTime, Application.Current.Dispatcher);
                                    Each_Timer.Tag = item.Id;
                                    Each_Timer.Start();
                                    List_Timer.Add(Each_Timer);
                                    Table_Item.Text_Foreground = Started_Foreground;
                                    Table_Item.Table_Game_Money = (int)Last_Game_Order.Price_Game;
                                    Table_Item.Type = 1;

                                }
                            }
                        }
                        else if (Last_Game_Order.End_Time != null)
                        {
                            if (Last_Game_Order.Paid_Date == null)
                            {
                                Table_Item.Start_Disabled = true;
                                Table_Item.Stop_Disabled = false;
                                if (Table_Item.Active == 1)
                                {
                                    Table_Item.Pause_Disabled = false;
                                    Table_Item.Pause_Opacity = 0.3f;
                                }
                                Table_Item.Start_Opacity = 1f;
                                Table_Item.Stop_Opacity = 0.3f;
                                Table_Item.Pause_Opacity = 0.3f;
                               
                                var SuperCurrentDate = DateTime.Now.AddMonths(0).AddDays(-1).Date;
                                SuperCurrentDate = SuperCurrentDate.Add(Last_Game_Order.End_Time.Value.TimeOfDay);

                                var last_event = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Last_Game_Order.Id).SingleOrDefault();
                                int Time_Paused = 0;
                                if (last_event != null)
                                {
                                    Time_Paused = (int)last_event.Id_Staff;
                                }
                                
                                var Time_Paused_Convert = TimeSpan.FromMinutes(-Time_Paused);
                                var Temp_Time = TimeSpan.FromDays(23);

                                 int count_minutes = (int)Math.Ceiling((Last_Game_Order.End_Time.Value - Last_Game_Order.Start_Time.Value).TotalMinutes)-Time_Paused-2;
                                Table_Item.Table_Timer = TimeSpan.FromMinutes(count_minutes).ToString("hh\\:mm");
                                Table_Item.Text_Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
                               int count = (int)Math.Ceiling((Last_Game_Order.End_Time.Value - Last_Game_Order.Start_Time.Value).TotalMinutes - Time_Paused - 2);
                                if(count < 0)
                                {
                                    count = count + 1440;
                                    Table_Item.Table_Timer = ((SuperCurrentDate-Last_Game_Order.Start_Time.Value).Add(Time_Paused_Convert).Add(Temp_Time)).ToString("hh\\:mm");
                                }
                                else
                                {
                                    var test = TimeSpan.FromMinutes(((Math.Ceiling((Last_Game_Order.End_Time.Value - Last_Game_Order.Start_Time.Value).TotalMinutes - Time_Paused - 2))));
                                    Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)test.TotalHours, test.Minutes);
                                }
                                Table_Item.Table_Game_Money = (int)Last_Game_Order.Price_Game;
                                Table_Item.Text_Foreground = Ended_Foreground;
                            }
                        }

                    }
                    else
                    {
                        Table_Item.Start_Disabled = true;
                        Table_Item.Stop_Disabled = false;
                        if (Table_Item.Active == 1)
                        {
                            Table_Item.Pause_Disabled = false;
                            Table_Item.Pause_Opacity = 0.3f;
                        }
                        Table_Item.Start_Opacity = 1f;
                        Table_Item.Stop_Opacity = 0.3f;
                        Table_Item.Table_Timer = "00:00";
                        Table_Item.Text_Foreground = Default_Foreground;
                        Table_Item.Table_Game_Money = 0;
                        Table_Item.Table_Product_Money = 0;
                    }

                    if (Ouput_List.Count() > 0)
                    {
                        Table_Item.Table_Product_Money = Ouput_List.Sum(c => c.Product_Price).Value;
                        if (Table_Item.Table_Product_Money != 0)
                        {
                            Table_Item.Text_Foreground_Money = Started_Foreground;
                            Table_Item.Cart_Foreground = Started_Cart_Foreground;

                        }
                    }
                    else
                    {
                        Table_Item.Table_Product_Money = 0;
                        Table_Item.Text_Foreground_Money = Default_Foreground;
                        Table_Item.Cart_Foreground = Default_Cart_Foreground;
                    }



                    if (CultureInfo.CurrentCulture.ToString() == "vi-VN")
                    {
                        Table_Item.Table_Name = item.Vn_Table_Name;
                    }
                    else
                    {
                        Table_Item.Table_Name = item.Kr_Table_Name;
                    }

                    Table_Item.Id = item.Id;
                    List_Table_Item.Add(Table_Item);
                }


            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }
    }
}
