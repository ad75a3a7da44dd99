/*
 * Builds and runs the WPF home screen of billiard tables. On load it starts a forced auto-update
 * and opens the two serial ports named in Setting_Coms. It then rebuilds List_Table_Item with one
 * tile per Tables row, using that table's newest open or unpaid game and its unpaid product
 * orders. Each restored running game gets a 60-second DispatcherTimer whose Class_Timer adds one
 * minute and its price, then saves, on every tick. List_Timer is the shared registry of these play
 * timers, keyed by the table Id in each Tag; Keep_Timer, Stop_Table_Timer, the pause command and
 * the reload all use it. The commands act on tiles, so Load_Home_Page, run by WindowLoaded, has to
 * fill List_Table_Item first.
 */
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
        #region Khai báo biến
        private ObservableCollection<Cus_Table_Home> _List_Table_Item;
        private int? _Total_Money_Out_Put;
        /// <summary>
        /// Load_Home_Page assigns a new collection here, and this setter's change notification is
        /// what makes the view rebind to the rebuilt tiles.
        /// </summary>
        public ObservableCollection<Cus_Table_Home> List_Table_Item
        {
            get { return _List_Table_Item; }
            set { _List_Table_Item = value; OnPropertyChanged("List_Table_Item"); }
        }
        public ObservableCollection<Ouput_Orders> MoneyOuput { get; set; }
        public int? Total_Money_Out_Put
        {
            get { return _Total_Money_Out_Put; }
            set { _Total_Money_Out_Put = value; OnPropertyChanged("Total_Money_Out_Put"); }
        }
        public string Table_Name { get; set; }
        public int Id_User { get; set; }
        // Tag of each timer: the table Id (play timers) or the game Id (pause timers).
        List<DispatcherTimer> List_Timer;
        List<DispatcherTimer> List_Counter_Paused_Timmer;
        List<TextBlock> List_Timer_Table;
        Dictionary<int, string> CountTimers;
        Dictionary<int, DataGridItem> DataGridItems;
        // serial: relay/light board ("-1" in Setting_Coms); serial_timmer: clock board ("-2").
        internal SerialPort serial;
        internal SerialPort serial_timmer;
        /// <summary>
        /// Set to true by Load_Home_Page once both serial ports have been tried.
        /// </summary>
        bool isLoaded;
        /// <summary>
        /// Brushes for tile text: white for idle or paused tiles, yellow for running games, red for
        /// games that have ended but are unpaid.
        /// </summary>
        internal Brush Default_Foreground, Started_Foreground, Ended_Foreground;
        /// <summary>
        /// Cart icon opacity: 1 when the table has unpaid product orders with a non-zero total, 0.3
        /// when it has none.
        /// </summary>
        internal float Started_Cart_Foreground, Default_Cart_Foreground;
        // The table being timed by Set_Timer_Start.
        Cus_Table_Home Table_Item;
        /// <summary>
        /// Counter and Price_Unit feed Calc_Price for Table_Item; Table_Timer is the timer that
        /// Delete_Timer stops.
        /// </summary>
        int Counter;
        int Price_Unit;
        Table Check_Price_Table;
        DispatcherTimer Table_Timer;
        #endregion

        public System.Windows.Input.ICommand WindowLoaded { get; set; }
        public System.Windows.Input.ICommand Click_Start_Stop_Command { get; set; }
        public System.Windows.Input.ICommand Click_Start_Stop_Command_2 { get; set; }
        public System.Windows.Input.ICommand Click_Pause_Command { get; set; }
        public System.Windows.Input.ICommand Open_Detail_Table_Command { get; set; }

        public HomePageViewModels()
        {
            List_Table_Item = new ObservableCollection<Cus_Table_Home>();
            List_Timer = new List<DispatcherTimer>();
            List_Counter_Paused_Timmer = new List<DispatcherTimer>();
            List_Timer_Table = new List<TextBlock>();
            CountTimers = new Dictionary<int, string>();
            DataGridItems = new Dictionary<int, DataGridItem>();
            serial = new SerialPort();
            serial_timmer = new SerialPort();
            Default_Foreground = Brushes.White;
            Started_Foreground = Brushes.Yellow;
            Ended_Foreground = Brushes.Red;
            Started_Cart_Foreground = 1f;
            Default_Cart_Foreground = 0.3f;
            // WindowLoaded runs Load_Home_Page, which builds the tiles; the start, pause and
            // detail commands then act on a tile through the table Id in the button's Tag.
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) => { Load_Home_Page(p); });
            Click_Start_Stop_Command = new RelayCommand<Button>((p) => { return p != null; }, (p) => { StartStopTable(p); });
            Click_Start_Stop_Command_2 = new RelayCommand<Button>((p) => { return p != null; }, (p) => { StartStopTable_2(p); });
            OutOrdersCommand = new RelayCommand<object>((p) => { return true; }, (p) => { Check_Money_Out(); });
            // Pauses the running game of the table in the button's Tag: its Event_Register row
            // (Id_Customer = game Id) gets Id_Event 1 and counts the paused minutes in Id_Staff.
            // The start button resumes it (StartStopTable).
            Click_Pause_Command = new RelayCommand<Button>((p) => { return p != null; }, (p) =>
            {
                try
                {
                    int Id_Table = Convert.ToInt32(p.Tag);
                    var Table_Item = List_Table_Item.Where(c => c.Id == Id_Table).SingleOrDefault();
                    // SingleOrDefault throws if the table has two open orders, and with none
                    // Game_Order is null and the next line throws; either failure ends in the
                    // message box before anything is saved.
                    var Game_Order = DataProvider.Ins.Data.Game_Orders.Where(c => c.End_Time == null && c.Id_Table == Id_Table).SingleOrDefault();
                    var Check_Event = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Game_Order.Id).SingleOrDefault();
                    if (Check_Event == null)
                    {
                        // A game paused for the first time gets its event row here with Id_Staff
                        // 0, so its paused-minute count starts from zero.
                        Check_Event = new Event_Register() { Id_Customer = Game_Order.Id, Id_Staff = 0 };
                        DataProvider.Ins.Data.Event_Register.Add(Check_Event);
                    }
                    Check_Event.Id_Event = 1;
                    // The pause is saved before the timer handoff, so a reload reads Id_Event 1
                    // and shows the table as paused even if the later steps throw.
                    DataProvider.Ins.Data.SaveChanges();
                    // The table's play timer is looked up by its Tag, as Keep_Timer and the load
                    // store it; FirstOrDefault passes null when the table has none.
                    Call_Timer_Paused(Id_Table, List_Timer.FirstOrDefault(c => Convert.ToInt32(c.Tag) == Id_Table), null);
                    // This is the same flag and opacity pattern as an idle tile, with Start at
                    // full opacity and Stop and Pause dimmed to 0.3.
                    Table_Item.Start_Disabled = true;
                    Table_Item.Stop_Disabled = false;
                    Table_Item.Pause_Disabled = false;
                    Table_Item.Start_Opacity = 1f;
                    Table_Item.Stop_Opacity = 0.3f;
                    Table_Item.Pause_Opacity = 0.3f;
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            });
            Open_Detail_Table_Command = new RelayCommand<Button>((p) => { return p != null; }, (p) =>
            {
                // ShowDialog is modal, so the command returns only after the detail window closes;
                // Id_Table and Home_Page must be set before the window opens.
                DetailTableNewVersion detail = new DetailTableNewVersion();
                DetailTableNewVersionViewModel vm = detail.DataContext as DetailTableNewVersionViewModel;
                vm.Id_Table = Convert.ToInt32(p.Tag);
                vm.Home_Page = this;
                detail.ShowDialog();
            });
        }

        public class DataGridItem
        {
            public string HoldingButtonStatus { get; set; }
        }

        /// <summary>
        /// Per-minute tick of a game restored at load: one more minute at this minute's band price
        /// (Minute_Price), as the StartStopTable tick adds it, shown on the tile and saved on the order.
        /// </summary>
        public class Class_Timer
        {
            private HomePageViewModels VM;
            private Game_Orders Order;
            public int Total_Time_Paused { get; set; }
            /// <summary>
            /// Played minutes so far. Load_Home_Page sets this before the timer starts, and each
            /// tick raises it by one.
            /// </summary>
            public int Counter { get; set; }
            public Class_Timer(HomePageViewModels vm, Game_Orders order)
            {
                VM = vm;
                Order = order;
            }
            /// <summary>
            /// Runs from a 60-second DispatcherTimer on the UI thread, so each tick counts one
            /// played minute. Counter advances before the lookups, and any failure after that is
            /// swallowed, such as a missing tile, duplicate rows or a save error.
            /// </summary>
            public void UpdateTime(object sender, EventArgs e)
            {
                try
                {
                    Counter++;
                    var Table_Item = VM.List_Table_Item.Where(c => c.Id == Order.Id_Table).SingleOrDefault();
                    var Check_Price_Table = DataProvider.Ins.Data.Tables.Where(c => c.Id == Order.Id_Table).SingleOrDefault();
                    // For example, Counter 125 shows "02:05"; TotalHours lets hours run past 24,
                    // so 1500 minutes shows "25:00".
                    var Time = TimeSpan.FromMinutes(Counter);
                    Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)Time.TotalHours, Time.Minutes);
                    Order.Count_Minutes = Counter;
                    // Price_Game is a running sum: each tick adds one minute's price instead of
                    // recomputing the whole game, so earlier minutes keep the amount they were
                    // charged.
                    Order.Price_Game = Order.Price_Game + Minute_Price(Check_Price_Table, DateTime.Now.TimeOfDay);
                    Table_Item.Table_Game_Money = (int)Order.Price_Game;
                    DataProvider.Ins.Data.SaveChanges();
                }
                catch (Exception)
                {
                }
            }
        }

        private void AutoUpdater_ApplicationExitEvent()
        {
            // Handler for AutoUpdater's exit event, subscribed in Load_Home_Page; it shuts down
            // the WPF application.
            Application.Current.Shutdown();
        }

        private void ConnectRS232()
        {
            Open_Com(serial, "-1");
        }

        private void ConnectRS232_Timer()
        {
            Open_Com(serial_timmer, "-2");
        }

        /// <summary>
        /// Opens the port stored with this tag in Setting_Coms ("COMx-1;COMy-2"), at SerialPort's
        /// defaults 9600 8N1. A port that is not set or can't be opened stays closed.
        /// </summary>
        private void Open_Com(SerialPort Port, string Tag)
        {
            try
            {
                // Closing first lets PortName be changed, because SerialPort rejects a new name
                // while the port is open; it also lets a reload reopen the same port.
                Port.Close();
                // Example: "COM3-1;COM4-2" with Tag "-1" picks "COM3-1" and strips the tag to
                // "COM3". No settings row, more than one row, or no matching entry throws here,
                // and the exception is swallowed.
                Port.PortName = DataProvider.Ins.Data.Setting_Coms.SingleOrDefault().Setting_Com.Split(';').First(c => c.Contains(Tag)).Replace(Tag, "").Trim();
                Port.Open();
            }
            catch (Exception)
            {
            }
        }

        // Elapsed time since Start as "HH:mm", whole minutes rounded up.
        private string dispalyTimeSpan(DateTime? Start, string Type)
        {
            // Example: 61.2 minutes since Start rounds up to 62 and shows "01:02"; Start.Value
            // throws when Start is null.
            var Time = TimeSpan.FromMinutes(Math.Ceiling((DateTime.Now - Start.Value).TotalMinutes));
            return string.Format("{0:00}:{1:00}", (int)Time.TotalHours, Time.Minutes);
        }

        // Time of day to the minute.
        private TimeSpan TimeSp(DateTime Time) => TimeSp(Time.TimeOfDay);
        /// <summary>
        /// Drops the seconds and the day part, so 1.10:45:30 becomes 10:45:00.
        /// </summary>
        private TimeSpan TimeSp(TimeSpan Time) => new TimeSpan(Time.Hours, Time.Minutes, 0);

        private void Calc_Price()
        {
            // Reads the Table_Item, Price_Unit and Counter fields, which must be set first; for
            // example, 3 minutes at 500 gives 1500.
            Table_Item.Table_Game_Money = Price_Unit * Counter;
        }

        private void Check_Weather()
        {
        }

        private string Clock(int Minutes)
        {
            // Example: 125 minutes gives "02:05"; hours are not wrapped at 24, so 1500 gives
            // "25:00".
            return string.Format("{0:00}:{1:00}", Minutes / 60, Minutes % 60);
        }

        private void Delete_Timer()
        {
            // The null-conditional call does nothing when no Table_Timer has been created.
            Table_Timer?.Stop();
        }

        // Stops the table's play timers and drops them from List_Timer.
        private void Stop_Table_Timer(int Id_Table)
        {
            // ToList copies the matches first, so List_Timer can be changed inside the loop;
            // Convert.ToInt32 reads a null Tag as 0.
            foreach (var x in List_Timer.Where(x => Convert.ToInt32(x.Tag) == Id_Table).ToList())
            {
                x.Stop();
                List_Timer.Remove(x);
            }
        }

        // Keeps Timer in List_Timer as the table's only play timer: an earlier one is stopped and
        // dropped, and the stop paths find this one by its Tag.
        private void Keep_Timer(DispatcherTimer Timer, int Id_Table)
        {
            // Stopping before the Tag and Add keeps Timer out of the matches, so it is not stopped
            // as an older timer of the same table.
            Stop_Table_Timer(Id_Table);
            Timer.Tag = Id_Table;
            List_Timer.Add(Timer);
        }

        private void Load_Home_Page(object p)
        {
            try
            {
                AutoUpdater.RunUpdateAsAdmin = true;
                AutoUpdater.Start("https://updates.example/ftp/Billiards_Manage_Software/updates/AutoUpdate.xml");
                AutoUpdater.RunUpdateAsAdmin = true;
                AutoUpdater.Mandatory = true;
                AutoUpdater.UpdateMode = Mode.Forced;
               
                // Removing the handler before adding it keeps a single exit handler when the page
                // loads more than once.
                AutoUpdater.ApplicationExitEvent -= AutoUpdater_ApplicationExitEvent;
                AutoUpdater.ApplicationExitEvent += AutoUpdater_ApplicationExitEvent;
                // Both ports are reopened on every load; Open_Com closes each port first, so a
                // reload does not fail on a port that is already open.
                ConnectRS232();
                ConnectRS232_Timer();
                isLoaded = true;
                // The ObservableCollection constructor reads all Tables rows first, so the
                // per-table queries in the loop run after that read has finished.
                var List_Tables = new ObservableCollection<Table>(DataProvider.Ins.Data.Tables);


                // A fresh collection replaces the old tiles. Tiles are added one at a time, so an
                // exception stops the loop with only the earlier tables shown.
                List_Table_Item = new ObservableCollection<Cus_Table_Home>();
                try
                {
                    // Old play timers are stopped before the list is replaced; timers that were
                    // dropped but left running would keep ticking and saving their orders.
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
                var defaultcolor = (SolidColorBrush)new BrushConverter().ConvertFrom("#2F8F9D");


                foreach (var item in List_Tables)
                {
                    var Table_Item = new Cus_Table_Home();
                    Table_Item.Pause_Disabled = false;
                    Table_Item.Pause_Opacity = 0.3f;
                    Table_Item.Cus_Background = item.Background_Color;
                    Table_Item.Active = item.Active;
                    // A missing color and the default string share one brush. Any other string
                    // goes through BrushConverter, which throws on an invalid value and ends the
                    // whole load in the outer catch.
                    if (item.Background_Color == null || item.Background_Color == "#2F8F9D")
                    {
                        Table_Item.Backgorund_Color = defaultcolor;
                    }
                    else
                    {
                        Table_Item.Backgorund_Color = (SolidColorBrush)new BrushConverter().ConvertFrom(item.Background_Color);
                    }
                    // Holds games with no End_Time and games that ended but are unpaid, newest
                    // first; only the first one sets the tile's state.
                    var Order_List = DataProvider.Ins.Data.Game_Orders.Where(c => (c.End_Time == null||c.Paid_Date==null) && c.Id_Table == item.Id).OrderByDescending(c => c.Created_Date).ToList();
                    // Unpaid product orders of the table, summed into the tile's product money
                    // further down.
                    var Ouput_List = DataProvider.Ins.Data.Ouput_Orders.Where(c => c.Paid_Date == null && c.Id_Table == item.Id).OrderByDescending(c => c.Created_Date).ToList();


                    // Base pattern for a table with orders: Start_Disabled false at 0.3 opacity
                    // and Stop at full opacity, with Pause lit only when Active is 1. The branches
                    // below override this per state, and a newest game with no End_Time but a
                    // Paid_Date keeps only this pattern.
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
                                // Id_Event 1 is set by the pause command; Id_Event 0 is handled as
                                // a running game whose paused minutes are subtracted; no row means
                                // the game is timed straight from Start_Time.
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
                                    // A paused game shows its saved minutes and price and gets no
                                    // timer. For example, Count_Minutes 125 shows "02:05".
                                    int number_minutes = (int)Last_Game_Order.Count_Minutes;
                                    int hour = number_minutes / 60;
                                    int minutes = number_minutes % 60;
                                    Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", hour, minutes);
                                    Table_Item.Table_Game_Money = (int)Last_Game_Order.Price_Game;
                                    Table_Item.Text_Foreground = Default_Foreground;
                                }
                                else if (Last_Event != null && Last_Event.Id_Event == 0)
                                {
                                    var Counter_class = new Class_Timer(this, Last_Game_Order);
                                    // Paused minutes are the elapsed minutes, rounded up, less the
                                    // saved played minutes. Example: a start 100.4 minutes ago
                                    // (rounded up to 101) with Count_Minutes 80 gives 21 paused
                                    // minutes, which is copied into Id_Staff.
                                    Counter_class.Total_Time_Paused = (int)Math.Ceiling((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes) - (int)Last_Game_Order.Count_Minutes;
                                    Last_Event.Id_Staff = Counter_class.Total_Time_Paused;
                                    // Subtracting the paused minutes again leaves Counter equal to
                                    // Count_Minutes (101 - 21 = 80 in the example), so the timer
                                    // resumes from the saved count.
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

                                    // Under one minute the tile still shows "00:01", and Counter
                                    // becomes 1 further down.
                                    if (Counter_class.Counter < 1 && Counter_class.Counter >= 0)
                                    {
                                        Table_Item.Table_Timer = "00:01";

                                    }
                                    else if (Counter_class.Counter >= 1)
                                    {
                                        // Shows the exact elapsed time less the paused minutes; in
                                        // the example, 100.4 - 21 = 79.4 minutes shows "01:19".
                                        var Play_Time = TimeSpan.FromMinutes((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes - Counter_class.Total_Time_Paused);
                                        Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)Play_Time.TotalHours, Play_Time.Minutes);
                                    }
                                    else if (Counter_class.Counter < 0)
                                    {
                                        // A negative count is shown by adding 23 days and
                                        // formatting with hh:mm, which reads only the hour part:
                                        // -90 minutes becomes 22 days 22:30 and shows "22:30".
                                        // Counter is then raised by 1440 minutes, one day, before
                                        // the timer starts.
                                        var Wrap_Days = TimeSpan.FromDays(23);
                                        var Temp_Time_Paused = TimeSpan.FromMinutes(-Counter_class.Total_Time_Paused);
                                        Table_Item.Table_Timer = ((DateTime.Now - Last_Game_Order.Start_Time.Value).Add(Temp_Time_Paused).Add(Wrap_Days)).ToString("hh\\:mm");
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

                                    // Creates one 60-second UI-thread timer per restored game,
                                    // tagged with the table Id so that Stop_Table_Timer and the
                                    // pause command can find it; Class_Timer continues from
                                    // Counter.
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
                                    // No event row: Counter is the whole minutes since Start_Time,
                                    // rounded up.
                                    Counter_class.Counter = (int)Math.Ceiling((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes);
                                    // Minutes not yet counted are charged at the table's flat
                                    // Table_Price and saved. Example: Count_Minutes 50 with 54
                                    // elapsed adds 4 × Table_Price; a gap of exactly one minute is
                                    // not charged here.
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
                                        // The displayed time is the exact elapsed time, so 54.5
                                        // minutes shows "00:54" while Counter uses the rounded-up
                                        // 55.
                                        var Play_Time = TimeSpan.FromMinutes((DateTime.Now - Last_Game_Order.Start_Time.Value).TotalMinutes);
                                        Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)Play_Time.TotalHours, Play_Time.Minutes);
                                    }
                                    else if (Counter_class.Counter < 0)
                                    {
                                        var Wrap_Days = TimeSpan.FromDays(23);
                                        Table_Item.Table_Timer = ((DateTime.Now - Last_Game_Order.Start_Time.Value).Add(Wrap_Days)).ToString("hh\\:mm");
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
                            // Ended but unpaid: the tile shows the final play time and price in
                            // red with no timer, and Start gets the same pattern as an idle tile.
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
                               
                                // Yesterday's date at the time of day of the order's End_Time; it
                                // is read only in the negative case below.
                                var Yesterday = DateTime.Now.AddMonths(0).AddDays(-1).Date;
                                Yesterday = Yesterday.Add(Last_Game_Order.End_Time.Value.TimeOfDay);

                                var last_event = DataProvider.Ins.Data.Event_Register.Where(c => c.Id_Customer == Last_Game_Order.Id).SingleOrDefault();
                                int Time_Paused = 0;
                                if (last_event != null)
                                {
                                    // Id_Staff holds the paused minutes; with no event row, paused
                                    // minutes count as zero.
                                    Time_Paused = (int)last_event.Id_Staff;
                                }
                                
                                var Time_Paused_Convert = TimeSpan.FromMinutes(-Time_Paused);
                                var Wrap_Days = TimeSpan.FromDays(23);

                                 int count_minutes = (int)Math.Ceiling((Last_Game_Order.End_Time.Value - Last_Game_Order.Start_Time.Value).TotalMinutes)-Time_Paused-2;
                                Table_Item.Table_Timer = TimeSpan.FromMinutes(count_minutes).ToString("hh\\:mm");
                                Table_Item.Text_Foreground = (SolidColorBrush)new BrushConverter().ConvertFrom("#000000");
                               // Play minutes are End_Time - Start_Time less the paused minutes
                               // and 2 more, rounded up. Example: 95.3 minutes with 10 paused
                               // gives ceiling(83.3) = 84, shown as "01:24".
                               int count = (int)Math.Ceiling((Last_Game_Order.End_Time.Value - Last_Game_Order.Start_Time.Value).TotalMinutes - Time_Paused - 2);
                                if(count < 0)
                                {
                                    count = count + 1440;
                                    // Negative case: the time is measured from Yesterday instead
                                    // of End_Time, less the paused minutes, plus 23 days, and
                                    // shown through the hh:mm hour part.
                                    Table_Item.Table_Timer = ((Yesterday-Last_Game_Order.Start_Time.Value).Add(Time_Paused_Convert).Add(Wrap_Days)).ToString("hh\\:mm");
                                }
                                else
                                {
                                    var Play_Time = TimeSpan.FromMinutes(((Math.Ceiling((Last_Game_Order.End_Time.Value - Last_Game_Order.Start_Time.Value).TotalMinutes - Time_Paused - 2))));
                                    Table_Item.Table_Timer = string.Format("{0:00}:{1:00}", (int)Play_Time.TotalHours, Play_Time.Minutes);
                                }
                                Table_Item.Table_Game_Money = (int)Last_Game_Order.Price_Game;
                                Table_Item.Text_Foreground = Ended_Foreground;
                            }
                        }

                    }
                    else
                    {
                        // No open or unpaid game: an idle tile at "00:00" with zero game and
                        // product money.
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
                        // Sum skips null prices and gives 0 for an empty list, so Value does not
                        // throw; a zero total leaves the money brush and cart opacity unset on
                        // this tile.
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



                    // Only an exact "vi-VN" culture name picks Vn_Table_Name; every other culture
                    // gets Kr_Table_Name.
                    if (CultureInfo.CurrentCulture.ToString() == "vi-VN")
                    {
                        Table_Item.Table_Name = item.Vn_Table_Name;
                    }
                    else
                    {
                        Table_Item.Table_Name = item.Kr_Table_Name;
                    }

                    Table_Item.Id = item.Id;
                    Table_Item.Id_Table_Type = item.Id_Table_Type;
                    Table_Item.Table_Price_Unit = Convert.ToInt32(item.Table_Price);
                    List_Table_Item.Add(Table_Item);
                }


            }
            catch (Exception e)
            {
                // Any exception in the load ends here with its message; the tiles added before it
                // stay in List_Table_Item, and the timers started for them keep running.
                MessageBox.Show(e.Message);
            }

        }
    }
}
