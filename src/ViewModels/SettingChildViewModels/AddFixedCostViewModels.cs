/*
 * Edits club information, the list of fixed cost reasons, and a receipt paper format choice. On
 * window load it reads the single Club_Info row, if there is one, into bindable fields, builds two
 * paper format options, selects one from the number stored in that row's Club_Logo column, and
 * loads all Fixed_Cost rows. Reason commands add, edit and delete Fixed_Cost rows. Add and edit
 * are disabled while the typed name is already used by another row. Update_Club_Info writes the
 * fields back to the existing row or creates the first one, and stores the chosen format's Id as
 * text in Club_Logo. Browse copies a chosen image into an Images folder under the working
 * directory.
 */
using Billiards_Manage_Software.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Globalization;

namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    class AddFixedCostViewModels : BaseViewModels
    {
        /// <summary>
        /// The club fields mirror Club_Info columns. They are filled on window load and written
        /// back by Update_Club_Info_Command.
        /// </summary>
        private string _Club_Name;
        public string Club_Name
        {
            get => _Club_Name;
            set
            {
                _Club_Name = value; OnPropertyChanged("Club_Name");
            }
        }
        private string _Club_Address;
        public string Club_Address
        {
            get => _Club_Address;
            set
            {
                _Club_Address = value; OnPropertyChanged("Club_Address");
            }
        }
        private string _Club_Hotline;
        public string Club_Hotline
        {
            get => _Club_Hotline;
            set
            {
                _Club_Hotline = value; OnPropertyChanged("Club_Hotline");
            }
        }
        private string _Club_Director_Phone;

        public string Club_Director_Phone
        {
            get => _Club_Director_Phone;
            set
            {
                _Club_Director_Phone = value; OnPropertyChanged("Club_Director_Phone");
            }
        }
        /// <summary>
        /// Loaded from the stored row and set to a file name by browse. Update_Club_Info writes the
        /// printer format Id into the Club_Logo column, not this property.
        /// </summary>
        private string _Club_Logo;
        public string Club_Logo
        {
            get => _Club_Logo;
            set
            {
                _Club_Logo = value; OnPropertyChanged("Club_Logo");
            }
        }
        private string _Club_Website;
        public string Club_Website
        {
            get => _Club_Website;
            set
            {
                _Club_Website = value; OnPropertyChanged("Club_Website");
            }
        }

        private string _Reason_Name;
        public string Reason_Name
        {
            get => _Reason_Name;
            set
            {
                _Reason_Name = value; OnPropertyChanged("Reason_Name");
            }
        }
        /// <summary>
        /// A null price makes ToString return an empty string, which disables add and edit. After a
        /// save the price is reset to 0, whose text "0" passes that check.
        /// </summary>
        private int? _Reason_Price;
        public int? Reason_Price
        {
            get => _Reason_Price;
            set
            {
                _Reason_Price = value; OnPropertyChanged("Reason_Price");
            }
        }
        /// <summary>
        /// On load the date part is today and the time of day comes from the stored row. The whole
        /// value is saved back.
        /// </summary>
        private DateTime _Start_Money_Time;
        public DateTime Start_Money_Time
        {
            get => _Start_Money_Time;
            set
            {
                _Start_Money_Time = value;
                OnPropertyChanged("Start_Money_Time");
            }
        }
        private DateTime _End_Money_Time;
        public DateTime End_Money_Time
        {
            get => _End_Money_Time;
            set
            {
                _End_Money_Time = value;
                OnPropertyChanged("End_Money_Time");
            }
        }

        /// <summary>
        /// All Fixed_Cost rows, in the order the query returns them. Add appends new rows here too.
        /// </summary>
        ObservableCollection<Fixed_Cost> _List_Reason;
        public ObservableCollection<Fixed_Cost> List_Reason
        {
            get => _List_Reason;
            set
            {
                _List_Reason = value;
                OnPropertyChanged("List_Reason");
            }
        }

        /// <summary>
        /// Holds the two paper format options. Their Ids, 0 and 1, are the values stored in
        /// Club_Logo.
        /// </summary>
        private ObservableCollection<Printer_Type> _List_Printer;
        public ObservableCollection<Printer_Type> List_Printer
        {
            get => _List_Printer;
            set
            {
                _List_Printer = value;
                OnPropertyChanged("List_Printer");
            }
        }
        /// <summary>
        /// Stays null when no Club_Info row exists. Saving with no selection stores "0".
        /// </summary>
        private Printer_Type _Selected_Printer_Item;

        public Printer_Type Selected_Printer_Item
        {
            get { return _Selected_Printer_Item; }
            set
            {
                _Selected_Printer_Item = value;
                OnPropertyChanged("Selected_Printer_Item");
            }
        }


        public ICommand Browse_Image_Command { get; set; }
        public ICommand WindowLoaded { get; set; }
        public ICommand Add_Reason_Command { get; set; }
        public ICommand Edit_Reason_Command { get; set; }
        public ICommand Delete_Reason_Command { get; set; }
        public ICommand Update_Club_Info_Command { get; set; }
        /// <summary>
        /// Selecting a row copies its name and price into the edit fields. The price cast requires
        /// the stored price to be non-null. Setting null leaves the fields as they are.
        /// </summary>
        private Fixed_Cost _Selected_Reason_Item;

        public Fixed_Cost Selected_Reason_Item
        {
            get { return _Selected_Reason_Item; }
            set
            {
                _Selected_Reason_Item = value;
                OnPropertyChanged("Selected_Reason_Item");
                if (Selected_Reason_Item != null)
                {
                    Reason_Name = Selected_Reason_Item.Reason_Name;
                    Reason_Price = (int)Selected_Reason_Item.Reason_Price;
                }
            }
        }
        /// <summary>
        /// Only wires up commands. Every field is filled later by WindowLoaded.
        /// </summary>
        public AddFixedCostViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                // Gives today at midnight, the base that the stored times of day are added to.
                DateTime date = Convert.ToDateTime(DateTime.Now.ToShortDateString(), culture.DateTimeFormat); ;
                // Expects at most one Club_Info row. SingleOrDefault throws if there are two or
                // more.
                var company = DataProvider.Ins.Data.Club_Info.SingleOrDefault();
                // Defaults so the pickers show a value when no row exists. A stored row overwrites
                // both.
                End_Money_Time = DateTime.Now;
                Start_Money_Time = DateTime.Now;
                if (company != null)
                {
                    Club_Name = company.Club_Name;
                    Club_Address = company.Club_Address;
                    Club_Hotline = company.Club_Hotline;
                    Club_Director_Phone = company.Club_Director_Phone;
                    Club_Logo = company.Club_Logo;
                    // Requires both stored times to be non-null. Example: a stored start of 09:00
                    // on any date becomes today at 09:00.
                    Start_Money_Time = date + company.Start_Time.Value.TimeOfDay;
                    End_Money_Time = date + company.End_Time.Value.TimeOfDay;
                    Club_Website = company.Club_Website;

                }
                //load khổ
                List_Printer = new ObservableCollection<Printer_Type>();
                // Id 0 is the first option and the default.
                Printer_Type printer80 = new Printer_Type()
                {
                    Id = 0,
                    Printer_Name = "Khổ K80",

                };
                Printer_Type printer57 = new Printer_Type()
                {
                    Id = 1,
                    Printer_Name = "Khổ K57",

                };
                List_Printer.Add(printer80);
                List_Printer.Add(printer57);
                if (company != null)
                {
                    // A null or empty stored value counts as 0, so the first option is chosen.
                    int type = 0;
                    if (company.Club_Logo == null || company.Club_Logo =="")
                    {
                        type = type;
                    } 
                    else
                    {
                        type = Convert.ToInt32(company.Club_Logo);
                    }
                    // Only 0 selects the first option. Any other number, such as "1", selects the
                    // second.
                    if (type == printer80.Id)
                    {
                        Selected_Printer_Item = printer80;
                    }
                    else
                    {
                        Selected_Printer_Item = printer57;
                    }
                }
               
                //end Load khổ
                List_Reason = new ObservableCollection<Fixed_Cost>(DataProvider.Ins.Data.Fixed_Cost);
            });
            Browse_Image_Command = new RelayCommand<object>((p) => { return true; }, (p) =>
            {

                // The filter matches any file type.
                OpenFileDialog dlg = new OpenFileDialog
                {
                    DefaultExt = ".jpg",
                    Filter = "All Image Files | *.*"
                };
                // ShowDialog returns a nullable bool, so it is cast before testing.
                bool result = (bool)dlg.ShowDialog();
                if (result == true)
                {
                    // Only the file name is kept, and it is assigned before the existence check.
                    // Club_Logo therefore changes even when the copy is skipped.
                    string file = Path.GetFileName(dlg.FileName);
                    Club_Logo = file;
                    // Builds the target path from the current working directory, so the folder
                    // used depends on where the process was started.
                    string path = Path.Combine(Environment.CurrentDirectory + "\\Images\\", file);
                    // An existing file with the same name is never overwritten. A message is shown
                    // and the copy is skipped.
                    if (File.Exists(path))
                    {
                        MessageBox.Show("File logo này đã tải lên. Vui lòng đổi tên khác !");
                        return;
                    }
                    File.Copy(dlg.FileName, path);
                }
            });
            // Runs a database query each time WPF re-checks the command. A name already stored in
            // any row disables add.
            Add_Reason_Command = new RelayCommand<object>((p) =>
             {
                 if (string.IsNullOrEmpty(Reason_Name) || string.IsNullOrEmpty(Reason_Price.ToString()))
                 {
                     return false;
                 }
                 var query = DataProvider.Ins.Data.Fixed_Cost.Where(c => c.Reason_Name == Reason_Name).SingleOrDefault();
                 if (query != null)
                 {
                     return false;
                 }
                 return true;

             }, (p) =>
             {
                 // Created_Date is stamped now. The row goes into both the list and the context
                 // before it is saved.
                 Fixed_Cost reason = new Fixed_Cost()
                 {
                     Reason_Name = Reason_Name,
                     Reason_Price = Reason_Price,
                     Created_Date = DateTime.Now
                 };
                 List_Reason.Add(reason);
                 DataProvider.Ins.Data.Fixed_Cost.Add(reason);
                 DataProvider.Ins.Data.SaveChanges();
                 // Clearing the name disables add until a new name is typed. The price returns to
                 // 0, not null.
                 Reason_Name = null;
                 Reason_Price = 0;
             });
            // Besides a name and price, edit needs a selected row.
            Edit_Reason_Command = new RelayCommand<object>((p) =>
            {
                if (string.IsNullOrEmpty(Reason_Name) ||string.IsNullOrEmpty(Reason_Price.ToString()) || Selected_Reason_Item == null)
                {
                    return false;
                }
                // Edit is blocked when another row already has the name; the selected row may
                // keep its own, so a price alone can be changed.
                var query = DataProvider.Ins.Data.Fixed_Cost.Where(c => c.Reason_Name == Reason_Name).SingleOrDefault();
                if (query != null && query.Id != Selected_Reason_Item.Id)
                {
                    return false;
                }
                return true;

            }, (p) =>
            {
                // Fetches the context's row by the selected Id and edits that object.
                var reason = DataProvider.Ins.Data.Fixed_Cost.Where(c => c.Id == Selected_Reason_Item.Id).SingleOrDefault();
                reason.Reason_Name = Reason_Name;
                reason.Reason_Price = Reason_Price;
                DataProvider.Ins.Data.SaveChanges();
                // Selected_Reason_Item stays set, so picking the same row again may not refill the
                // fields.
                Reason_Name = null;
                Reason_Price = 0;
            });
            Delete_Reason_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Reason_Item == null)
                {
                    return false;
                }
                return true;

            }, (p) =>
            {
                // Removes from the context and the list first, then saves. If SaveChanges throws,
                // the row is already gone from the list.
                var reason = DataProvider.Ins.Data.Fixed_Cost.Where(c => c.Id == Selected_Reason_Item.Id).SingleOrDefault();
                DataProvider.Ins.Data.Fixed_Cost.Remove(reason);
                List_Reason.Remove(Selected_Reason_Item);

                DataProvider.Ins.Data.SaveChanges();
            });
            // Always enabled, so empty fields are saved as they are.
            Update_Club_Info_Command = new RelayCommand<object>((p) =>
            {
                return true;

            }, (p) =>
            {
                var company = DataProvider.Ins.Data.Club_Info.SingleOrDefault();
                if (company != null)
                {

                    company.Club_Name = Club_Name;
                    company.Club_Address = Club_Address;
                    company.Club_Director_Phone = Club_Director_Phone;
                    company.Club_Hotline = Club_Hotline;
                    company.Club_Website = Club_Website;
                    // Created_Date is overwritten with the current time on every save.
                    company.Created_Date = DateTime.Now;
                    company.Start_Time = Start_Money_Time;
                    company.End_Time = End_Money_Time;
                    if (Selected_Printer_Item != null)
                    {
                        // The format Id is saved as text, "0" or "1", and read back on window load
                        // to choose the selection.
                        company.Club_Logo = Selected_Printer_Item.Id.ToString();
                    }
                    else
                    {
                        company.Club_Logo = "0";
                    }
                    

                    DataProvider.Ins.Data.SaveChanges();
                }
                else
                {
                    // Creates the first Club_Info row when none exists, with the same values and
                    // the same "0" default for the format.
                    Club_Info info = new Club_Info()
                    {
                        Club_Name = Club_Name,
                        Club_Address = Club_Address,
                        Club_Director_Phone = Club_Director_Phone,
                        Club_Hotline = Club_Hotline,
                        Club_Logo = Selected_Printer_Item != null? Selected_Printer_Item.Id.ToString():"0",
                        Club_Website = Club_Website,
                        Created_Date = DateTime.Now,
                        Start_Time = Start_Money_Time,
                        End_Time = End_Money_Time,
                    };
                    DataProvider.Ins.Data.Club_Info.Add(info);
                    DataProvider.Ins.Data.SaveChanges();
                }
            });
        }
    }
}
