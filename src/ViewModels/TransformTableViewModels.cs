/*
 * Moves the selected game and product orders from one billiard table to another. For an unfinished
 * game, it also sends timer and on/off messages for both tables over two serial ports. Id_Table is
 * the source table, and Id_Table, List_Game_Orders and both ports are public and not assigned
 * here, so the opener of the window must fill them. WindowLoaded lists every other table.
 * Transform_Table rewrites each selected order's Id_Table and Id_Table_Transform, sends the port
 * messages, saves once and closes the window. A still-running game is refused when the target
 * table already has an unfinished game.
 */
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.UserControlBilliards;
using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Billiards_Manage_Software.ViewModels
{
    class TransformTableViewModels : BaseViewModels
    {
        public ListView List_Game_Orders ;
        public ObservableCollection<Cus_Game_Orders> List_Game_Order_Item;
        public ObservableCollection<Cus_Ouput_Orders> List_Ouput_Order_Item;
        public int Id_Table;

        private ObservableCollection<Table> _List_Tables = new ObservableCollection<Table>();

        private Table _Selected_Table_Item;

        /// <summary>
        /// Starts as an unopened SerialPort, and messages are written only while it is open. An
        /// opened port must be assigned here for the timer messages to go out.
        /// </summary>
        public SerialPort Serial_Port
        {
            get
            {
                return _Serial_Port;
            }

            set
            {
                _Serial_Port = value;
                OnPropertyChanged("Serial_Port");
            }
        }

        /// <summary>
        /// Second port, used for the on/off messages. It is also written only while open.
        /// </summary>
        public SerialPort Serial_Port_On_Off
        {
            get
            {
                return _Serial_Port_On_Off;
            }

            set
            {
                _Serial_Port_On_Off = value;
                OnPropertyChanged("Serial_Port_On_Off");
            }
        }

        public Table Selected_Table_Item
        {
            get
            {
                return _Selected_Table_Item;
            }

            set
            {
                _Selected_Table_Item = value;
                OnPropertyChanged("Selected_Table_Item");
            }
        }

        public ObservableCollection<Table> List_Tables
        {
            get
            {
                return _List_Tables;
            }

            set
            {
                _List_Tables = value;
                OnPropertyChanged("List_Tables");
            }
        }

        public System.Windows.Input.ICommand WindowLoaded { get; set; }
        public System.Windows.Input.ICommand Transform_Table_Command { get; set; }

        private SerialPort _Serial_Port = new SerialPort();
        private SerialPort _Serial_Port_On_Off = new SerialPort();
        private ObservableCollection<Cus_Game_Orders> List_Order_Remove = new ObservableCollection<Cus_Game_Orders>();
        private ObservableCollection<Cus_Ouput_Orders> List_Ouput_Remove = new ObservableCollection<Cus_Ouput_Orders>();
        public TransformTableViewModels()
        {
            
      
           
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                // Leaves out the source table so that orders cannot be moved onto the table they
                // already belong to.
                List_Tables = new ObservableCollection<Table>(DataProvider.Ins.Data.Tables.Where(c=>c.Id != Id_Table));
            });

            // Enabled only when at least one row is selected. The check reads List_Game_Orders
            // directly, so the list must be set before the command's state is queried.
            Transform_Table_Command = new RelayCommand<object>((p)=> { if(List_Game_Orders.SelectedItems.Count ==0) { return false; } return true; }, Transform_Table);
           

        }

        /// <summary>
        /// The parameter is the window to close. Errors, including those from the awaited save, are
        /// caught inside, so none reach the command. The Thread.Sleep calls run before the await
        /// and hold the calling thread while they wait.
        /// </summary>
        async void Transform_Table(object p)
        {
            try
            {
                int Count_Minutes = 0;
                // Reloads the target table by the selected item's id. If Selected_Table_Item is
                // null, this throws and the outer catch reports it.
                Table New_Table = DataProvider.Ins.Data.Tables.Where(c => c.Id == Selected_Table_Item.Id).SingleOrDefault();
                if (this.List_Game_Orders != null )
                {
                    foreach (Game_And_Product_Orders c in this.List_Game_Orders.SelectedItems)
                    {
                        if (c.Is_Product == false)
                        {
                            // The query takes the target's unfinished games and calls
                            // SingleOrDefault, so two such games throw and abort the whole move
                            // before saving. With one such game, a running order is skipped with a
                            // warning, while a finished order may still move.
                            if (DataProvider.Ins.Data.Game_Orders.Where(a => a.End_Time == null && a.Id_Table == Selected_Table_Item.Id).ToList().OrderByDescending(d => d.Created_Date).SingleOrDefault() != null)
                            {
                                if (c.Game_Order_Item.End_Time == null)
                                {
                                    MessageBox.Show("Bàn này có game đang chơi ! Vui lòng kết thúc game đó trước hoặc chọn bàn khác !");
                                    continue;
                                }
                            }
                            // The order entity is tracked, so changing its fields here is enough
                            // for the final save. Id_Table_Transform records the table the order
                            // came from.
                            Game_Orders Change_Order_Item = c.Game_Order_Item;
                            Change_Order_Item.Id_Table = Selected_Table_Item.Id;
                            Change_Order_Item.Id_Table_Transform = Id_Table;

                            // Convert.ToInt32 turns a null Count_Minutes into 0 and throws on a
                            // value it cannot convert.
                            Count_Minutes = Convert.ToInt32(Change_Order_Item.Count_Minutes);


                            if (Change_Order_Item.End_Time == null)
                            {
                                // For 95 minutes the steps give "01:35" and then "0135". Because
                                // hh counts hours within a day, 1500 minutes (25 hours) becomes
                                // "0100".
                                TimeSpan time = TimeSpan.FromMinutes(Count_Minutes);

                                //here backslash is must to tell that colon is
                                //not the part of format, it just a character that we want in output
                                string str = time.ToString(@"hh\:mm");
                                str = str.Replace(":", "");
                                try
                                {
                                    if (Serial_Port.IsOpen)
                                    {
                                        // Table ids are sent as two digits: 7 becomes "*07Z#" and
                                        // 12 becomes "*12Z#".
                                        if (Id_Table <= 9)
                                        {
                                            Serial_Port.WriteLine("*0" + Id_Table.ToString() + "Z#");

                                        }
                                        else
                                        {
                                            Serial_Port.WriteLine("*" + Id_Table.ToString() + "Z#");
                                        }
                                        // The one-second pauses space out consecutive messages on
                                        // the same port.
                                        Thread.Sleep(1000);
                                        // The elapsed time and start are sent to the new table's timer.
                                        if (New_Table.Id <= 9)
                                        {
                                            // For target table 3 and 95 minutes this sends
                                            // "*03W0135#", then "*03S#" one second later.
                                            Serial_Port.WriteLine("*0" + New_Table.Id.ToString() + "W" + str + "#");
                                            Thread.Sleep(1000);
                                            Serial_Port.WriteLine("*0" + New_Table.Id.ToString() + "S#");
                                        }
                                        else
                                        {
                                            Serial_Port.WriteLine("*" + New_Table.Id.ToString() + "W" + str + "#");
                                            Thread.Sleep(1000);
                                            Serial_Port.WriteLine("*" + New_Table.Id.ToString() + "S#");
                                        }
                                        Thread.Sleep(1);
                                    }
                                    // This block runs whether or not the timer port was open, and
                                    // is skipped only when its own port is closed. A write error
                                    // in either block is shown, and the loop goes on to the next
                                    // order.
                                    if (Serial_Port_On_Off.IsOpen)
                                    {
                                        if (Id_Table <= 9)
                                        {
                                            Serial_Port_On_Off.WriteLine("*0" + Id_Table.ToString() + "S#");
                                        }
                                        else
                                        {
                                            Serial_Port_On_Off.WriteLine("*" + Id_Table.ToString() + "S#");
                                        }
                                        Thread.Sleep(1500);
                                        // The digit test uses New_Table.Id, while the written id
                                        // is Selected_Table_Item.Id. New_Table was loaded by that
                                        // same id.
                                        if (New_Table.Id <= 9)
                                        {
                                            Serial_Port_On_Off.WriteLine("*0" + Selected_Table_Item.Id.ToString() + "P#");
                                        }
                                        else
                                        {
                                            Serial_Port_On_Off.WriteLine("*" + Selected_Table_Item.Id.ToString() + "P#");
                                        }

                                    }
                                }
                                catch (Exception e)
                                {
                                    MessageBox.Show(e.Message);
                                }
                            }

                        }
                        else
                        {
                            // Product orders only get new table ids, and no port messages are sent
                            // for them.
                            Ouput_Orders Change_Order_Item = c.Output_Order_Item;
                            Change_Order_Item.Id_Table = Selected_Table_Item.Id;
                            Change_Order_Item.Id_Table_Transform = Id_Table;
                        }

                    }



                }
                            

                // The window closes once the save is done; a save error reaches the catch below.
                await DataProvider.Ins.Data.SaveChangesAsync();
                (p as Window).Close();
            }
            catch (Exception e)
            {
                // If the failure happened before or during the save, the window stays open and the
                // edited orders remain changed in the shared context.
                MessageBox.Show(e.Message);
            }

           
        }
    }
}
