/*
 * Manages price-change rules for table types and time bands, stored as Table_Detail_Prices rows.
 * WindowLoaded must run first: it builds the four fixed change kinds, then the table types, then
 * one display row per stored rule, since Get_Row reads both lookup lists. Add writes one rule for
 * each checked table type, turning the chosen kind and the unsigned Price into one signed number.
 * Get_Row turns that number back into kind and size for the list. Delete removes the selected rule
 * from the store and from the list.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    /// <summary>
    /// Raises or lowers the table price by table type and time band. Each rule is a
    /// Table_Detail_Prices row of a type, whose Price holds kind and size together: -100..-1 lowers
    /// by percent, below -100 lowers by money, 1..100 raises by percent, above 100 (or 0) raises by
    /// money. The four table checkboxes stand for the first four table types in Id order.
    /// </summary>
    class AddUpDownViewModels : BaseViewModels
    {
        ObservableCollection<Cus_TableType> _List_Up_Down_Price;

        public ObservableCollection<Cus_TableType> List_Up_Down_Price
        {
            get { return _List_Up_Down_Price; }
            set { _List_Up_Down_Price = value; OnPropertyChanged("List_Up_Down_Price"); }
        }

        /// <summary>
        /// Set by selecting a row in the list; Delete works on it.
        /// </summary>
        Cus_TableType _Selected_Up_Down_Item;

        public Cus_TableType Selected_Up_Down_Item
        {
            get { return _Selected_Up_Down_Item; }
            set { _Selected_Up_Down_Item = value; OnPropertyChanged("Selected_Up_Down_Item"); }
        }

        ObservableCollection<TableType> _List_Table_Type;

        public ObservableCollection<TableType> List_Table_Type
        {
            get { return _List_Table_Type; }
            set { _List_Table_Type = value; OnPropertyChanged("List_Table_Type"); }
        }

        /// <summary>
        /// Ids 1 and 2 lower the price by percent and by money, 3 and 4 raise it the same ways.
        /// </summary>
        ObservableCollection<Event_Discount_Types> _List_Discount_Type;

        public ObservableCollection<Event_Discount_Types> List_Discount_Type
        {
            get { return _List_Discount_Type; }
            set { _List_Discount_Type = value; OnPropertyChanged("List_Discount_Type"); }
        }

        Event_Discount_Types _Selected_Discount_Type;

        public Event_Discount_Types Selected_Discount_Type
        {
            get { return _Selected_Discount_Type; }
            set { _Selected_Discount_Type = value; OnPropertyChanged("Selected_Discount_Type"); }
        }

        /// <summary>
        /// Size of the change without its sign: 1 to 100 for a percent, above 100 for money.
        /// </summary>
        int? _Price;

        public int? Price
        {
            get { return _Price; }
            set { _Price = value; OnPropertyChanged("Price"); }
        }

        DateTime _Start_Time;

        public DateTime Start_Time
        {
            get { return _Start_Time; }
            set { _Start_Time = value; OnPropertyChanged("Start_Time"); }
        }

        DateTime _End_Time;

        public DateTime End_Time
        {
            get { return _End_Time; }
            set { _End_Time = value; OnPropertyChanged("End_Time"); }
        }

        bool _Big_Table;

        public bool Big_Table
        {
            get { return _Big_Table; }
            set { _Big_Table = value; OnPropertyChanged("Big_Table"); }
        }

        bool _Normal_Table;

        public bool Normal_Table
        {
            get { return _Normal_Table; }
            set { _Normal_Table = value; OnPropertyChanged("Normal_Table"); }
        }

        bool _Pool_Table;

        public bool Pool_Table
        {
            get { return _Pool_Table; }
            set { _Pool_Table = value; OnPropertyChanged("Pool_Table"); }
        }

        bool _Snooker_Table;

        public bool Snooker_Table
        {
            get { return _Snooker_Table; }
            set { _Snooker_Table = value; OnPropertyChanged("Snooker_Table"); }
        }

        public ICommand WindowLoaded { get; set; }
        public ICommand Add_Up_Down_Command { get; set; }
        public ICommand Delete_Up_Down_Command { get; set; }

        public AddUpDownViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) => { return true; }, (p) =>
            {
                // Both times start at today's date at 00:00:00 and are saved on each rule as
                // picked, with no check that the end comes after the start.
                Start_Time = DateTime.Now.Date;
                End_Time = DateTime.Now.Date;
                List_Discount_Type = new ObservableCollection<Event_Discount_Types>();
                // Names come from the application's resources, so they follow the loaded language;
                // the Ids are what Add and Get_Row work with.
                List_Discount_Type.Add(new Event_Discount_Types() { Id = 1, Name_Type = Application.Current.FindResource("Discount_Percent").ToString() });
                List_Discount_Type.Add(new Event_Discount_Types() { Id = 2, Name_Type = Application.Current.FindResource("Discount_Money").ToString() });
                List_Discount_Type.Add(new Event_Discount_Types() { Id = 3, Name_Type = Application.Current.FindResource("Setting_Up_Percent").ToString() });
                List_Discount_Type.Add(new Event_Discount_Types() { Id = 4, Name_Type = Application.Current.FindResource("Setting_Up_Money").ToString() });
                // Ordered by Id so that index i in Add matches the i-th checkbox.
                List_Table_Type = new ObservableCollection<TableType>(DataProvider.Ins.Data.TableTypes.OrderBy(c => c.Id));
                List_Up_Down_Price = new ObservableCollection<Cus_TableType>();
                // ToList reads all rules first, and both lookup lists above must exist before
                // Get_Row runs.
                foreach (var item in DataProvider.Ins.Data.Table_Detail_Prices.ToList())
                {
                    List_Up_Down_Price.Add(Get_Row(item));
                }
            });

            Add_Up_Down_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Discount_Type == null || Price == null || !(Big_Table || Normal_Table || Pool_Table || Snooker_Table))
                {
                    return false;
                }
                // A percent must stay in 1..100 and money above 100, or the stored number would
                // be read as the other kind.
                if (Selected_Discount_Type.Id % 2 == 1 ? (Price < 1 || Price > 100) : Price <= 100)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                bool[] checked_types = { Big_Table, Normal_Table, Pool_Table, Snooker_Table };
                // With fewer than four table types the extra checkboxes are ignored; each checked
                // one becomes its own rule with the same times and price.
                for (int i = 0; i < checked_types.Length && i < List_Table_Type.Count; i++)
                {
                    if (!checked_types[i])
                    {
                        continue;
                    }
                    // Kinds 1 and 2 store the size negated: lowering by 20 percent stores -20,
                    // lowering by 5000 money stores -5000, and raising by 20 percent stores 20.
                    var tmp = new Table_Detail_Prices
                    {
                        Id_Table = List_Table_Type[i].Id,
                        Start_Time = Start_Time,
                        End_Time = End_Time,
                        Price = Selected_Discount_Type.Id <= 2 ? -(int)Price : (int)Price
                    };
                    DataProvider.Ins.Data.Table_Detail_Prices.Add(tmp);
                    // Saving before Get_Row lets the list row copy tmp.Id after the save, which
                    // Delete later uses to find the rule.
                    DataProvider.Ins.Data.SaveChanges();
                    List_Up_Down_Price.Add(Get_Row(tmp));
                }
                // Clearing Price disables Add until a new size is typed; the kind, the times and
                // the checkboxes stay set.
                Price = null;
            });

            Delete_Up_Down_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Up_Down_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // The rule is found again by Id; if it is already gone from the store, only the
                // list row is removed.
                var tmp = DataProvider.Ins.Data.Table_Detail_Prices.Where(c => c.Id == Selected_Up_Down_Item.Id).SingleOrDefault();
                if (tmp != null)
                {
                    DataProvider.Ins.Data.Table_Detail_Prices.Remove(tmp);
                    DataProvider.Ins.Data.SaveChanges();
                }
                List_Up_Down_Price.Remove(Selected_Up_Down_Item);
            });
        }

        /// <summary>
        /// Builds the list row of one rule: the type's name in the current language, the kind read
        /// from the sign and size of Price, and the size without its sign.
        /// </summary>
        public Cus_TableType Get_Row(Table_Detail_Prices item)
        {
            // The kind comes from the stored number: -5000 is below -100, so kind 2; -20 gives 1;
            // 20 gives 3; 150 and 0 give 4. Math.Abs gives back the size shown in the list.
            Cus_TableType row = new Cus_TableType
            {
                Id = item.Id,
                Id_Table = item.Id_Table,
                Start_Time = item.Start_Time,
                End_Time = item.End_Time,
                Price = Math.Abs(item.Price),
                Discount_Type = item.Price < -100 ? 2 : item.Price < 0 ? 1 : item.Price <= 100 && item.Price > 0 ? 3 : 4
            };
            // Ids 1 to 4 are unique in the list, so the kind's name is found once, in the language
            // that was loaded when WindowLoaded ran.
            row.Discount_Type_Text = List_Discount_Type.Where(c => c.Id == row.Discount_Type).Select(c => c.Name_Type).SingleOrDefault();
            TableType type = List_Table_Type.Where(c => c.Id == item.Id_Table).SingleOrDefault();
            if (type != null)
            {
                // The Korean name is used only for the ko-KR culture and the Vietnamese one
                // otherwise; with no matching type in List_Table_Type the text stays null.
                row.Table_Type_Text = CultureInfo.CurrentCulture.ToString() == "ko-KR" ? type.Kr_Table_Name : type.Vn_Table_Name;
            }
            return row;
        }
    }
}
