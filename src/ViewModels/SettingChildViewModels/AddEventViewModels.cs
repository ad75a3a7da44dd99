/*
 * Manages event discounts through one view model, plus a small bindable id/name pair used by
 * another settings screen. On window load it builds two fixed discount types (ids 1 and 2, with
 * names taken from application resources), loads every stored Event_Discounts row newest first,
 * and sets the date and time fields to today at midnight. Choosing a row copies its values into
 * the edit fields. The add, update and delete commands write through DataProvider.Ins.Data, then
 * change List_Event_Discounts to match. Dates and times are held in separate properties and joined
 * only when saving, as the date plus the time of day.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    class AddEventViewModels : BaseViewModels
    {
        /// <summary>
        /// Only the calendar day is meant to be held here. Add and update add Start_Time.TimeOfDay
        /// to this value, so a value at midnight plus 14:30 stores that day at 14:30.
        /// </summary>
        private DateTime _Start_Date;
        public DateTime Start_Date
        {
            get => _Start_Date;
            set
            {
                _Start_Date = value; OnPropertyChanged("Start_Date");
            }
        }
        private DateTime _End_Date;
        public DateTime End_Date
        {
            get => _End_Date;
            set
            {
                _End_Date = value; OnPropertyChanged("End_Date");
            }
        }
        /// <summary>
        /// Only TimeOfDay is read when saving, so the date part of this value is ignored.
        /// </summary>
        private DateTime _Start_Time;
        public DateTime Start_Time
        {
            get => _Start_Time;
            set
            {
                _Start_Time = value; OnPropertyChanged("Start_Time");
            }
        }
        private DateTime _End_Time;
        public DateTime End_Time
        {
            get => _End_Time;
            set
            {
                _End_Time = value; OnPropertyChanged("End_Time");
            }
        }
        /// <summary>
        /// A null amount is allowed and is saved as null. All three commands reset both amounts to
        /// null after they run.
        /// </summary>
        private int? _Discount_Game;
        public int? Discount_Game
        {
            get => _Discount_Game;
            set
            {
                _Discount_Game = value; OnPropertyChanged("Discount_Game");
            }
        }

        private int? _Discount_Product;
        public int? Discount_Product
        {
            get => _Discount_Product;
            set
            {
                _Discount_Product = value; OnPropertyChanged("Discount_Product");
            }
        }

        ObservableCollection<Event_Discount_Types> _List_Event_Discount_Types;
        public ObservableCollection<Event_Discount_Types> List_Event_Discount_Types
        {
            get => _List_Event_Discount_Types;
            set
            {
                _List_Event_Discount_Types = value;
                OnPropertyChanged("List_Event_Discount_Types");
            }
        }
        /// <summary>
        /// Built newest first by Create_Date on window load. Add appends to the end, so a new
        /// discount shows last until the window is loaded again.
        /// </summary>
        ObservableCollection<Event_Discounts> _List_Event_Discounts;
        public ObservableCollection<Event_Discounts> List_Event_Discounts
        {
            get => _List_Event_Discounts;
            set
            {
                _List_Event_Discounts = value;
                OnPropertyChanged("List_Event_Discounts");
            }
        }

        public ICommand WindowLoaded { get; set; }
        public ICommand Add_Event_Discount_Command { get; set; }
        public ICommand Update_Event_Discount_Command { get; set; }
        public ICommand Delete_Event_Discount_Command { get; set; }

        /// <summary>
        /// Add and update stay disabled while this is null. Its Id is what gets stored as
        /// Event_Type.
        /// </summary>
        private Event_Discount_Types _Selected_Event_Discount_Type;

        public Event_Discount_Types Selected_Event_Discount_Type
        {
            get => _Selected_Event_Discount_Type;
            set
            {
                _Selected_Event_Discount_Type = value;
                OnPropertyChanged("Selected_Event_Discount_Type");
            }
        }
        private Event_Discounts _Selected_Event_Discount_Item;

        /// <summary>
        /// Setting null, as every command does after saving, leaves the edit fields holding their
        /// last values. Only a non-null row fills them.
        /// </summary>
        public Event_Discounts Selected_Event_DisCount_Item
        {
            get => _Selected_Event_Discount_Item;
            set
            {
                _Selected_Event_Discount_Item = value;
                OnPropertyChanged("Selected_Event_DisCount_Item");
                if (Selected_Event_DisCount_Item != null)
                {
                    try
                    {
                        Event_Name = Selected_Event_DisCount_Item.Event_Name;
                        // Start_Date and Start_Time are both filled from the one stored
                        // Start_Date; the date fields keep only its date part, since the add and
                        // update paths add the time of day of the other.
                        Start_Date = ((DateTime)Selected_Event_DisCount_Item.Start_Date).Date;
                        End_Date = ((DateTime)Selected_Event_DisCount_Item.End_Date).Date;
                        // The time fields keep the full stored value. Saving reads only their time
                        // of day.
                        Start_Time = (DateTime)Selected_Event_DisCount_Item.Start_Date;
                        End_Time = (DateTime)Selected_Event_DisCount_Item.End_Date;
                        // Matched by Id against the two fixed types. A stored Event_Type other
                        // than 1 or 2 yields null, which disables add and update for that row.
                        Selected_Event_Discount_Type = List_Event_Discount_Types.Where(c => c.Id == Selected_Event_DisCount_Item.Event_Type).SingleOrDefault();
                        Discount_Game = Selected_Event_DisCount_Item.Discount_Game;
                        Discount_Product = Selected_Event_DisCount_Item.Discount_Product;
                    }
                    catch (Exception ex)
                    {
                        // Casting a null stored date throws here and the message is shown. Fields
                        // assigned before the failing line keep their new values.
                        MessageBox.Show(ex.Message);
                    }
                }

            }
        }
        private string _Event_Name;

        public string Event_Name
        {
            get => _Event_Name;
            set
            {
                _Event_Name = value;
                OnPropertyChanged("Event_Name");
            }
        }
        /// <summary>
        /// The constructor only wires up the commands. No data exists until WindowLoaded runs, and
        /// the row selection looks up types in the list that load creates.
        /// </summary>
        public AddEventViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                CultureInfo culture = CultureInfo.CurrentCulture;
                // Turning today's short date string back into a DateTime with the same culture
                // gives today at midnight.
                DateTime date = Convert.ToDateTime(DateTime.Now.ToShortDateString(), culture.DateTimeFormat); ;
                Start_Date = date;
                End_Date = date;
                // date.TimeOfDay is zero here, so both time fields also start at midnight today.
                Start_Time = date + date.TimeOfDay;
                End_Time = date + date.TimeOfDay;

                // Ids 1 and 2 are the values saved as Event_Type and matched when a row is
                // selected. FindResource throws if the resource key is absent.
                Event_Discount_Types discount_Types_Percent = new Event_Discount_Types()
                {
                    Id = 1,
                    Name_Type = Application.Current.FindResource("Discount_Percent").ToString(),

                };
                Event_Discount_Types discount_Types_Money = new Event_Discount_Types()
                {
                    Id = 2,
                    Name_Type = Application.Current.FindResource("Discount_Money").ToString(),

                };
                List_Event_Discount_Types = new ObservableCollection<Event_Discount_Types>();
                List_Event_Discount_Types.Add(discount_Types_Percent);
                List_Event_Discount_Types.Add(discount_Types_Money);
                List_Event_Discounts = new ObservableCollection<Event_Discounts>(DataProvider.Ins.Data.Event_Discounts.OrderByDescending(c => c.Create_Date));

            });

            // Only a discount type is required. Name and amounts may be empty.
            Add_Event_Discount_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Event_Discount_Type == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // Example: End_Date of a day at 00:00 with End_Time 23:00 stores that day at
                // 23:00. Create_Date drives the newest-first order on load.
                Event_Discounts discount = new Event_Discounts()
                {
                    Start_Date = Start_Date + Start_Time.TimeOfDay,
                    End_Date = End_Date + End_Time.TimeOfDay,
                    Discount_Game = Discount_Game,                    
                    Discount_Product = Discount_Product,
                    Event_Type =Selected_Event_Discount_Type.Id,
                    Event_Name = Event_Name,
                    Create_Date = DateTime.Now
                };
                // The row is saved before the list is changed. If SaveChanges throws, the list
                // stays unchanged.
                DataProvider.Ins.Data.Event_Discounts.Add(discount);                
                DataProvider.Ins.Data.SaveChanges();                
                List_Event_Discounts.Add(discount);
                // Event_Name and the date and time fields are kept, so several similar events can
                // be entered in a row.
                Selected_Event_Discount_Type = null;
                Selected_Event_DisCount_Item = null;
                Discount_Game = null;
                Discount_Product = null;

            });
            Update_Event_Discount_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Event_Discount_Type == null || Selected_Event_DisCount_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // Finds the row in the bound list by the selected Id. Those objects came from the
                // context's own query or were added to it, so setting their properties and calling
                // SaveChanges writes them.
                var discount = List_Event_Discounts.Where(c => c.Id == Selected_Event_DisCount_Item.Id).SingleOrDefault();

                discount.Start_Date = Start_Date + Start_Time.TimeOfDay;
                discount.End_Date = End_Date + End_Time.TimeOfDay;
                discount.Discount_Game = Discount_Game;
                discount.Discount_Product= Discount_Product;
                discount.Event_Name = Event_Name;
                discount.Event_Type = Selected_Event_Discount_Type.Id;
                DataProvider.Ins.Data.SaveChanges();
               Selected_Event_Discount_Type = null;
               Selected_Event_DisCount_Item = null;
               Discount_Game =null;
               Discount_Product = null;
            });
            // Delete needs only a selected row, not a type.
            Delete_Event_Discount_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Event_DisCount_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // Removes the row from the context and saves, then removes the selected object
                // from the list. The selection and amounts are cleared afterwards.
                var discount = List_Event_Discounts.Where(c => c.Id == Selected_Event_DisCount_Item.Id).SingleOrDefault();
               DataProvider.Ins.Data.Event_Discounts.Remove(discount);
                DataProvider.Ins.Data.SaveChanges();                
                List_Event_Discounts.Remove(Selected_Event_DisCount_Item);
                Selected_Event_Discount_Type = null;
                Selected_Event_DisCount_Item = null;
                Discount_Game = null;
                Discount_Product = null;
            });
        }
    }

    /// <summary>
    /// An id and display name pair, with change notification on both, used for the paper format
    /// choices in the club settings screen.
    /// </summary>
    class Printer_Type : BaseViewModels
    {
        private int _Id;

        public int Id
        {
            get => _Id;
            set
            {
                _Id = value; OnPropertyChanged("Id");
            }
        }
        private string _Printer_Name;

        public string Printer_Name
        {
            get => _Printer_Name;
            set
            {
                _Printer_Name = value; OnPropertyChanged("Printer_Name");
            }
        }

    }
}
