/*
 * Lets the user choose two serial ports and stores them in the single Setting_Coms row as one
 * string. Each port carries a "-1" or "-2" tag, and the parts are joined by ';', for example
 * "COM3-1;COM4-2". WindowLoaded fills both lists with the machine's port names and reads the
 * stored string back into Current_Com and Current_Com_2 by their tags. Each add command rewrites
 * its own tagged part, keeps the other part, and saves. SingleOrDefault means the code expects at
 * most one settings row.
 */
using Billiards_Manage_Software.Models;
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows;

namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    class AddComViewModels : BaseViewModels
    {
        private string[] _List_Com;
        private string[] _List_Com_2;

        private string _Current_Com;
        private string _Current_Com_2;

        public string[] List_Com
        {
            get
            {
                return _List_Com;
            }

            set
            {
                _List_Com = value;
                OnPropertyChanged("List_Com");
            }
        }

        public string[] List_Com_2
        {
            get
            {
                return _List_Com_2;
            }

            set
            {
                _List_Com_2 = value;
                OnPropertyChanged("List_Com_2");
            }
        }

        public string Current_Com
        {
            get
            {
                return _Current_Com;
            }

            set
            {
                _Current_Com = value;
                OnPropertyChanged("Current_Com");
            }
        }

        public string Current_Com_2
        {
            get
            {
                return _Current_Com_2;
            }

            set
            {
                _Current_Com_2 = value;
                OnPropertyChanged("Current_Com_2");
            }
        }

        public System.Windows.Input.ICommand WindowLoaded { get; set; }

        public System.Windows.Input.ICommand Add_Com_Command { get; set; }
        public System.Windows.Input.ICommand Add_Com_Command_2 { get; set; }

        public AddComViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) => {
                try
                {
                    // Each list gets its own array from GetPortNames, so the two selectors do not
                    // share a source.
                    List_Com = SerialPort.GetPortNames();
                    List_Com_2 = SerialPort.GetPortNames();
                    SerialPort s = new SerialPort();
                    // SingleOrDefault throws if more than one row exists. The catch below swallows
                    // that and any other error, leaving whatever was already set.
                    Setting_Coms setting_Com = DataProvider.Ins.Data.Setting_Coms.SingleOrDefault();
                    if (setting_Com != null)
                    {
                        // Parsing "COM3-1;COM4-2" sets Current_Com to "COM3" and Current_Com_2 to
                        // "COM4". A part with neither tag is ignored. A later part with the same
                        // tag overwrites an earlier one.
                        string[] List_Com_Setting = setting_Com.Setting_Com.Split(';');
                        for (int i = 0; i < List_Com_Setting.Length; i++)
                        {
                            if (List_Com_Setting[i].Contains("-1"))
                            {
                                Current_Com = List_Com_Setting[i].Replace("-1", "").Trim();
                            }
                            else if (List_Com_Setting[i].Contains("-2"))
                            {
                                Current_Com_2 = List_Com_Setting[i].Replace("-2", "").Trim();
                            }
                        }
                     
                    }
                    // List_Com[0] throws when the machine reports no ports, and the empty catch
                    // absorbs it. The port is set to 9600 baud, 8 data bits, no parity and one
                    // stop bit on a local SerialPort object.
                    s.PortName = List_Com[0];
                    s.BaudRate = 9600;
                    s.Handshake = Handshake.None;
                    s.Parity = Parity.None;
                    s.DataBits = 8;
                    s.StopBits = StopBits.One;
                    s.ReadTimeout = 200;
                    s.WriteTimeout = 50;

                }
                catch
                {

                }
                ;
            });

            // Enabled once a first port is chosen. When no settings row exists, a new one is
            // created holding only the "-1" part, for example "COM3-1".
            Add_Com_Command = new RelayCommand<object>((p)=> { if(Current_Com == null) { return false; } return true; },(p)=> {
                Setting_Coms setting_Com = DataProvider.Ins.Data.Setting_Coms.SingleOrDefault();
                if (setting_Com == null)
                {
                    Setting_Coms setting_Coms = new Setting_Coms
                    {
                        Setting_Com = Current_Com + "-1"
                    };

                    DataProvider.Ins.Data.Setting_Coms.Add(setting_Coms);
                    DataProvider.Ins.Data.SaveChanges();
                }
                else
                {
                    // The port just chosen replaces the stored "-1" part; a stored "-2" part is
                    // kept beside it.
                    string[] List_Com_Setting = setting_Com.Setting_Com.Split(';');
                    setting_Com.Setting_Com = Current_Com + "-1";
                    // If the stored string is "COM3-1;COM4-2" and Current_Com is "COM5", the
                    // result is "COM4-2;COM5-1". If no part carries "-2", the result is just
                    // "COM5-1".
                    for (int i = 0; i < List_Com_Setting.Length; i++)
                    {
                        if (List_Com_Setting[i].Contains("-2"))
                        {
                            setting_Com.Setting_Com = List_Com_Setting[i] + ";" + Current_Com + "-1";
                        }
                    }
                    // The row came from the context and is tracked, so saving is enough and no Add
                    // is needed.
                    DataProvider.Ins.Data.SaveChanges();
                }


            });
            // Mirror of Add_Com_Command for the second port. It is enabled once Current_Com_2 is
            // chosen, and a new row holds only the "-2" part.
            Add_Com_Command_2 = new RelayCommand<object>((p) => { if (Current_Com_2 == null) { return false; } return true; }, (p) => {
                Setting_Coms setting_Com = DataProvider.Ins.Data.Setting_Coms.SingleOrDefault();
                if (setting_Com == null)
                {
                    Setting_Coms setting_Coms = new Setting_Coms
                    {
                        Setting_Com = Current_Com_2 + "-2"
                    };
                    DataProvider.Ins.Data.Setting_Coms.Add(setting_Coms);
                    DataProvider.Ins.Data.SaveChanges();

                }
                else
                {
                    // The port just chosen replaces the stored "-2" part; a stored "-1" part is
                    // kept beside it.
                    string[] List_Com_Setting = setting_Com.Setting_Com.Split(';');
                    setting_Com.Setting_Com = Current_Com_2 + "-2";
                    // If the stored string is "COM4-2;COM5-1" and Current_Com_2 is "COM6", the
                    // result is "COM5-1;COM6-2". The two parts swap places depending on which was
                    // saved last.
                    for (int i = 0; i < List_Com_Setting.Length; i++)
                    {
                        if (List_Com_Setting[i].Contains("-1"))
                        {
                            setting_Com.Setting_Com =List_Com_Setting[i] + ";" + Current_Com_2 + "-2";
                        }
                    }


                 
                    DataProvider.Ins.Data.SaveChanges();
                }


            });

        }
    }
}
