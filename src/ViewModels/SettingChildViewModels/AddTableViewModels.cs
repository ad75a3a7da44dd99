/*
 * Manages billiard tables on a settings screen. It lists stored tables with their type names,
 * fills an edit form from the selected row, and adds, edits, deletes or batch-generates tables
 * through the shared DataProvider context. Each Table entity is wrapped in a Cus_Table row that
 * carries a running number and the type's Vietnamese and Korean names, and List_Table is updated
 * after each database change. The background colour is chosen from two fixed Table_Background
 * entries and stored on the table as that entry's code. WindowLoaded must run first because it
 * creates the lists the other commands add to, and each command that saves then clears the form
 * through ResetAllInput.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels.SettingChildViewModels
{
    /// <summary>
    /// Đây là ViewModel Của Background trong table
    /// có 2 đối tượng Background
    /// 1 cái default của bàn bình thường
    /// 1 của bàn khi thiết lập bàn đang chờ
    /// </summary>
    public class Table_Background
    {
        public string Background_Name { get; set; }
        public string Background_Code { get; set; }
    }

    class AddTableViewModels:BaseViewModels
    {

        #region List Background

        ObservableCollection<Table_Background> _List_Background;

        public ObservableCollection<Table_Background> List_Background
        {
            get { return _List_Background; }
            set { _List_Background = value; OnPropertyChanged("List_Background"); }
        }


        Table_Background _Selected_Table_Background_Item;

        public Table_Background Selected_Table_Background_Item
        {
            get { return _Selected_Table_Background_Item; }
            set { _Selected_Table_Background_Item = value; OnPropertyChanged("Selected_Table_Background_Item"); }
        }


        /// <summary>
        /// The two instances here are the only entries of List_Background and the only values the
        /// table setter assigns to Selected_Table_Background_Item. Table_Background keeps reference
        /// equality, so a bound selector can match the selection to a list entry.
        /// </summary>
        public Table_Background Default_Background = new Table_Background
        {
            Background_Code = "#2F8F9D",
            Background_Name = "Mặc Định"
        };
        public Table_Background Waiting_Table = new Table_Background
        {
            Background_Code = "#FF004D40",
            Background_Name = "Bàn Chờ"
        };
        #endregion

        #region Property

        /// <summary>
        /// Add, Edit and Generate store this type's Id on the table, and they also copy its two
        /// names into the displayed row.
        /// </summary>
        TableType _Selected_Table_Type_Item;

        public TableType Selected_Table_Type_Item
        {
            get { return _Selected_Table_Type_Item; }
            set { _Selected_Table_Type_Item = value; OnPropertyChanged("Selected_Table_Type_Item"); }
        }

        string _Vn_Table_Name;

        public string Vn_Table_Name
        {
            get { return _Vn_Table_Name; }
            set { _Vn_Table_Name = value; OnPropertyChanged("Vn_Table_Name"); }
        }

        string _Kr_Table_Name;

        public string Kr_Table_Name
        {
            get { return _Kr_Table_Name; }
            set { _Kr_Table_Name = value; OnPropertyChanged("Kr_Table_Name"); }
        }

        /// <summary>
        /// Mobile_Mac and Table_Mac are copied unchanged to and from the table; no format check is
        /// made.
        /// </summary>
        string _Mobile_Mac;

        public string Mobile_Mac
        {
            get { return _Mobile_Mac; }
            set { _Mobile_Mac = value; OnPropertyChanged("Mobile_Mac"); }
        }
        /// <summary>
        /// Bound as a bool, but Add and Edit store it on Table as 1 for true and 0 for false.
        /// </summary>
        bool _Active;

        public bool Active
        {
            get { return _Active; }
            set { _Active = value; OnPropertyChanged("Active"); }
        }

        string _Table_Mac;

        public string Table_Mac
        {
            get { return _Table_Mac; }
            set { _Table_Mac = value; OnPropertyChanged("Table_Mac"); }
        }

        string _Price_Plus;

        public string Price_Plus
        {
            get { return _Price_Plus; }
            set { _Price_Plus = value; OnPropertyChanged("Price_Plus"); }
        }

        /// <summary>
        /// Per-table price entered in the form; Add and Edit refuse null or 0.
        /// </summary>
        int? _Table_Price;

        public int? Table_Price
        {
            get { return _Table_Price; }
            set { _Table_Price = value; OnPropertyChanged("Table_Price"); }
        }
        Cus_Table _Selected_Table_Item;

        public Cus_Table Selected_Table_Item
        {
            get { return _Selected_Table_Item; }
            set
            {
                _Selected_Table_Item = value;
                OnPropertyChanged("Selected_Table_Item");
                // Copies the selected table into the form fields. A null selection, which
                // ResetAllInput sets, changes nothing else.
                if (Selected_Table_Item!=null)
                {
                    // Looks up the type in the context by Id. When no type matches,
                    // SingleOrDefault gives null and the type selection is cleared.
                    var selected_type = DataProvider.Ins.Data.TableTypes.Where(c => c.Id == Selected_Table_Item.Table_Item.Id_Table_Type).SingleOrDefault();
                    if (selected_type!=null)
                    {
                        Selected_Table_Type_Item = selected_type;
                    }
                    else
                    {
                        Selected_Table_Type_Item = null;
                    }
                    Kr_Table_Name = Selected_Table_Item.Table_Item.Kr_Table_Name;
                    Vn_Table_Name = Selected_Table_Item.Table_Item.Vn_Table_Name;
                    Table_Price = Selected_Table_Item.Table_Item.Table_Price;
                    Mobile_Mac = Selected_Table_Item.Table_Item.Mobile_Mac;
                    Table_Mac = Selected_Table_Item.Table_Item.Table_Mac;
                    // Only a stored 0 shows as inactive; any other value shows as active.
                    if (Selected_Table_Item.Table_Item.Active==0)
                    {
                        Active = false;
                    }
                    else
                    {
                        Active = true;
                    }
                    // A colour equal to Default_Background's code, or a null or empty one, maps to
                    // the default entry; any other stored colour maps to Waiting_Table.
                    if (Selected_Table_Item.Table_Item.Background_Color == Default_Background.Background_Code || string.IsNullOrEmpty(Selected_Table_Item.Table_Item.Background_Color))
                    {
                        Selected_Table_Background_Item = Default_Background;
                    }
                    else
                    {
                        Selected_Table_Background_Item = Waiting_Table;
                    }
                }
            }
        }

        ObservableCollection<Cus_Table> _List_Table;

        public ObservableCollection<Cus_Table> List_Table
        {
            get { return _List_Table; }
            set { _List_Table = value; OnPropertyChanged("List_Table"); }
        }


        ObservableCollection<TableType> _List_Table_Type;
        public ObservableCollection<TableType> List_Table_Type
        {
            get { return _List_Table_Type; }
            set { _List_Table_Type = value; OnPropertyChanged("List_Table_Type"); }
        }
        #endregion

        #region Commamd Window Loaded

        public ICommand WindowLoaded { get; set; }

        #endregion

        #region Comand

        public ICommand Add_Table_Command { get; set; }
        public ICommand Edit_Table_Command { get; set; }
        public ICommand Delete_Table_Command { get; set; }
        public ICommand Generate_Table_Command { get; set; }

        #endregion

        #region Generate Input
        /// <summary>
        /// The per-minute price becomes Table_Price of each generated table, and the quantity is
        /// how many tables one run creates.
        /// </summary>
        int? _Table_Price_Per_Minute;

        public int? Table_Price_Per_Minute
        {
            get { return _Table_Price_Per_Minute; }
            set { _Table_Price_Per_Minute = value; OnPropertyChanged("Table_Price_Per_Minute"); }
        }

        int? _Table_Quantity;

        public int? Table_Quantity
        {
            get { return _Table_Quantity; }
            set { _Table_Quantity = value; OnPropertyChanged("Table_Quantity"); }
        }
        #endregion

        public AddTableViewModels()
        {
            WindowLoaded = new RelayCommand<object>((p) =>
            {
                return true;
            }, (p) =>
            {
                // Resets the form's Active box and rebuilds all three lists each time the window
                // loads.
                Active = false;
                #region Background
                List_Background = new ObservableCollection<Table_Background>();
                List_Background.Add(Default_Background);
                List_Background.Add(Waiting_Table); 
                #endregion

                List_Table_Type = new ObservableCollection<TableType>(DataProvider.Ins.Data.TableTypes);

                var tmp = new ObservableCollection<Table>(DataProvider.Ins.Data.Tables);
                List_Table = new ObservableCollection<Cus_Table>();
                // Stt numbers rows 1, 2, 3 and so on in the order the context returns tables. A
                // table whose type Id matches no TableType keeps null type names.
                int i = 0;
                foreach (var Item in tmp)
                {

                    i++;
                    Cus_Table sel_tb = new Cus_Table();
                    sel_tb.Stt = i;
                    sel_tb.Table_Item = Item;
                    TableType sel_type = DataProvider.Ins.Data.TableTypes.Where(c => c.Id == Item.Id_Table_Type).SingleOrDefault();
                    if (sel_type!=null)
                    {
                        sel_tb.Vn_Table_Type_Name = sel_type.Vn_Table_Name;
                        sel_tb.Kr_Table_Type_Name = sel_type.Kr_Table_Name;
                    }
                    List_Table.Add(sel_tb);
                }
            });

            #region Generate Table
            Generate_Table_Command = new RelayCommand<object>((p) =>
            {
                // Enabled only when a table type is chosen and the quantity is positive. The
                // per-minute price may be left empty and is then stored as null.
                if (Selected_Table_Type_Item!=null && Table_Quantity !=null && Table_Quantity>0)
                {
                    return true;
                }
                return false;
            }, (p) =>
            {
                try
                {
                    // Numbering continues from the count of stored tables. With 5 tables and a
                    // quantity of 3, i runs from 6 to 8 and creates three inactive tables whose
                    // Vietnamese and Korean names end in 6, 7 and 8.
                    int tmp_total = DataProvider.Ins.Data.Tables.Count();
                    for (int i = tmp_total + 1; i <= tmp_total+Table_Quantity; i++)
                    {
                        var tb = new Table
                        {
                            Vn_Table_Name="Bàn "+i.ToString(),
                            Kr_Table_Name = "테이블 " + i.ToString(),
                            Id_Table_Type = Selected_Table_Type_Item.Id,
                            Table_Price = Table_Price_Per_Minute,
                            Active=0
                        };                       
                        DataProvider.Ins.Data.Tables.Add(tb);
                        // Each table is saved on its own. If one save throws, the tables saved
                        // before it remain, the catch shows the error message and the form is not
                        // reset.
                        DataProvider.Ins.Data.SaveChanges();

                        //Load tạo mới 1 bản ghi
                        Cus_Table new_tb = new Cus_Table();
                        // Generated rows are numbered after the current list length, so they
                        // continue the running number.
                        new_tb.Stt = List_Table.Count()+1;
                        new_tb.Table_Item = tb;
                        new_tb.Vn_Table_Type_Name = Selected_Table_Type_Item.Vn_Table_Name;
                        new_tb.Kr_Table_Type_Name = Selected_Table_Type_Item.Kr_Table_Name;
                        List_Table.Add(new_tb);
                    }
                    ResetAllInput();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }); 
            #endregion

            #region Add Command
            Add_Table_Command = new RelayCommand<object>((p) =>
            {
                // Needs at least one of the two names, a non-null non-zero price and a table type;
                // the background and MAC fields are optional.
                if (string.IsNullOrEmpty(Vn_Table_Name) && string.IsNullOrEmpty(Kr_Table_Name))
                {
                    return false;
                }
                if (Table_Price == null || Table_Price == 0)
                {
                    return false;
                }
                if (Selected_Table_Type_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // With no background selected, the table is stored with a null colour, which the
                // selection setter later shows as the default.
                string Background_Code = null;
                if (Selected_Table_Background_Item!=null)
                {
                    Background_Code = Selected_Table_Background_Item.Background_Code;
                }
                var tmp = new Table
                {
                    Vn_Table_Name = Vn_Table_Name,
                    Kr_Table_Name = Kr_Table_Name,
                    Id_Table_Type = Selected_Table_Type_Item.Id,
                    Table_Price = Table_Price,
                    Mobile_Mac = Mobile_Mac,
                    Table_Mac = Table_Mac,
                    Background_Color= Background_Code
                };
                if (Active)
                {
                    tmp.Active = 1;
                }
                else
                {
                    tmp.Active = 0;
                }
                DataProvider.Ins.Data.Tables.Add(tmp);
                DataProvider.Ins.Data.SaveChanges();
                // The row is added to List_Table only after SaveChanges returns, so a failed save
                // leaves the list unchanged. The exception is not caught here.
                Cus_Table sel_tb = new Cus_Table();
                sel_tb.Stt = List_Table.Count() + 1;
                sel_tb.Table_Item = tmp;
                sel_tb.Vn_Table_Type_Name = Selected_Table_Type_Item.Vn_Table_Name;
                sel_tb.Kr_Table_Type_Name = Selected_Table_Type_Item.Kr_Table_Name;
                List_Table.Add(sel_tb);
                ResetAllInput();
            });
            #endregion

            #region Edit Command
            Edit_Table_Command = new RelayCommand<object>((p) =>
            {
                // Same checks as Add, plus a selected table row to edit.
                if (string.IsNullOrEmpty(Vn_Table_Name) && string.IsNullOrEmpty(Kr_Table_Name))
                {
                    return false;
                }
                if (Table_Price == null || Table_Price == 0)
                {
                    return false;
                }
                if (Selected_Table_Item == null || Selected_Table_Type_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                string Background_Code = null;
                if (Selected_Table_Background_Item != null)
                {
                    Background_Code = Selected_Table_Background_Item.Background_Code;
                }
                // Loads the tracked entity by the selected row's Id and overwrites every form
                // field on it, including the background, so a cleared background selection saves a
                // null colour.
                var tmp = DataProvider.Ins.Data.Tables.Where(c => c.Id == Selected_Table_Item.Table_Item.Id).SingleOrDefault();
                tmp.Vn_Table_Name = Vn_Table_Name;
                tmp.Kr_Table_Name = Kr_Table_Name;
                tmp.Id_Table_Type = Selected_Table_Type_Item.Id;
                tmp.Table_Price = Table_Price;
                tmp.Table_Mac = Table_Mac;
                tmp.Mobile_Mac = Mobile_Mac;
                if (Active)
                {
                    tmp.Active = 1;
                }
                else
                {
                    tmp.Active = 0;
                }
                tmp.Background_Color = Background_Code;
                // The row's displayed type names are updated in place; the row keeps its Stt and
                // its position in the list.
                Selected_Table_Item.Kr_Table_Type_Name = Selected_Table_Type_Item.Kr_Table_Name;
                Selected_Table_Item.Vn_Table_Type_Name = Selected_Table_Type_Item.Vn_Table_Name;


                DataProvider.Ins.Data.SaveChanges();
                // ResetAllInput runs after the save because it clears Selected_Table_Item, which
                // the lines above still read.
                ResetAllInput();
            });
            #endregion

            #region Delete Command
            Delete_Table_Command = new RelayCommand<object>((p) =>
            {
                if (Selected_Table_Item==null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // Removes the entity behind the selected row. List_Table.Remove must come before
                // ResetAllInput, which sets Selected_Table_Item to null.
                var tmp = DataProvider.Ins.Data.Tables.Where(c => c.Id == Selected_Table_Item.Table_Item.Id).SingleOrDefault();
                DataProvider.Ins.Data.Tables.Remove(tmp);
                DataProvider.Ins.Data.SaveChanges();
                List_Table.Remove(Selected_Table_Item);
                ResetAllInput();

            }); 
            #endregion
        }

        /// <summary>
        /// Xóa hết toàn bộ các input
        /// </summary>
        public void ResetAllInput()
        {
            // Active and the three lists are left as they are. Clearing Selected_Table_Item does
            // not refill the form, since its setter acts only on a non-null value.
            Vn_Table_Name = null;
            Kr_Table_Name = null;
            Table_Price = null;
            Table_Mac = null;
            Mobile_Mac = null;
            Selected_Table_Type_Item = null;
            Selected_Table_Background_Item = null;
            Selected_Table_Item = null;
            Table_Quantity = null;
            Price_Plus = null;
            Table_Price_Per_Minute = null;
        }
    }
}
