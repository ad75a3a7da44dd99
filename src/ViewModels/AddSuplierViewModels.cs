/*
 * Backs a supplier form. The view edits four text fields, a supplier list and a selected row, and
 * add, edit and delete commands write through the shared context in DataProvider.Ins.Data. The
 * list is filled only when WindowLoaded runs, and the add and delete commands update it after a
 * successful save, so they depend on that having happened first. Choosing a row copies its values
 * into the fields, which the edit command then writes back to the stored record. Each command
 * saves at once. On success it clears the fields, and on a failed save it undoes its change in the
 * context.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels
{
    class AddSuplierViewModels : BaseViewModels
    {
        /// <summary>
        /// Snapshot of the stored suppliers taken when WindowLoaded runs; after that it changes
        /// only through the add and delete commands, never by reloading.
        /// </summary>
        private ObservableCollection<Supplier> _List_Supplier;  

        public ObservableCollection<Supplier> List_Supplier { get => _List_Supplier; set { _List_Supplier = value; OnPropertyChanged(); } }


        private string _Supplier_Name;

        public string Supplier_Name { get => _Supplier_Name; set { _Supplier_Name = value; OnPropertyChanged(); } }

        private string _Supplier_Phone;

        public string Supplier_Phone { get => _Supplier_Phone; set { _Supplier_Phone = value; OnPropertyChanged(); } }

        private string _Supplier_Address;

        public string Supplier_Address { get => _Supplier_Address; set { _Supplier_Address = value; OnPropertyChanged(); } }


        private string _Supplier_Note;

        public string Supplier_Note { get => _Supplier_Note; set { _Supplier_Note = value; OnPropertyChanged(); } }



        public ICommand Add_Unit_Command { get; set; }
        public ICommand Edit_Unit_Command { get; set; }
        public ICommand Delete_Unit_Command { get; set; }
        public ICommand WindowLoaded { get; set; }

        private Supplier _Selected_Item;

        /// <summary>
        /// Selecting a row fills all four fields from it, while setting null leaves the fields
        /// untouched.
        /// </summary>
        public Supplier Selected_Item { 
            get=>_Selected_Item;  
            set 
            { 
                _Selected_Item = value; OnPropertyChanged(); 
                if (Selected_Item != null)
                {
                    Supplier_Name = Selected_Item.Supplier_Name;
                    Supplier_Phone = Selected_Item.Supplier_Phone;
                    Supplier_Address = Selected_Item.Supplier_Address;
                    Supplier_Note = Selected_Item.Suppiler_Note;

                }

            } 
        }


        public AddSuplierViewModels()
        {

            WindowLoaded = new RelayCommand<Object>((p) => { return true; }, (p) =>
            {
                List_Supplier = new ObservableCollection<Supplier>(DataProvider.Ins.Data.Suppliers);
            });
            // Adding is allowed only with a name and a phone, and only when no stored supplier has
            // an equal phone; for example phone 0901 with one stored 0901 row counts 1, so the
            // check returns false.
            Add_Unit_Command = new RelayCommand<Object>((p) => 
            {
                if (string.IsNullOrEmpty(Supplier_Name) || string.IsNullOrEmpty(Supplier_Phone))
                {
                    return false;
                }
                var check1 = DataProvider.Ins.Data.Suppliers.Where(c => c.Supplier_Phone == Supplier_Phone).Count();
                if (check1 > 0)
                {
                    return false;
                }
                return true; 
            }, (p) =>
            {
                Supplier st = new Supplier();
                st.Supplier_Name = Supplier_Name;
                st.Supplier_Phone = Supplier_Phone;
                st.Supplier_Address = Supplier_Address;
                st.Suppiler_Note = Supplier_Note;
                // New suppliers start with Active set to 1 and the local time of creation.
                st.Active = 1;
                st.Created_Date = DateTime.Now;


                DataProvider.Ins.Data.Suppliers.Add(st);
                try
                {
                    DataProvider.Ins.Data.SaveChanges();
                }
                catch (Exception)
                {
                    // A failed save leaves the shared context, so no later save retries it; the
                    // form keeps its text and the list stays as it was.
                    DataProvider.Ins.Data.Suppliers.Remove(st);
                    return;
                }
                // Clearing the fields afterwards makes the add check fail again until a new name
                // and phone are typed.
                List_Supplier.Add(st);
                Supplier_Name = null;
                Supplier_Phone = null;
                Supplier_Address = null;
                Supplier_Note = null;
            });
            // Unlike adding, editing does not check for a duplicate phone; it needs only a name, a
            // phone and a selected row.
            Edit_Unit_Command = new RelayCommand<Object>((p) => 
            {
                if (string.IsNullOrEmpty(Supplier_Name) || string.IsNullOrEmpty(Supplier_Phone) || Selected_Item==null)
                {
                    return false;
                }
                return true; 
            }, (p) =>
            {
                // The stored record is found by the selected row's Id and all four fields are
                // copied onto it, including address or note left empty.
                var s = DataProvider.Ins.Data.Suppliers.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                s.Supplier_Name = Supplier_Name;
                s.Supplier_Phone = Supplier_Phone;
                s.Supplier_Address = Supplier_Address;
                s.Suppiler_Note = Supplier_Note;

               
                try
                {
                    DataProvider.Ins.Data.SaveChanges();
                }
                catch (Exception)
                {
                    // The stored values come back, so no later save retries the failed edit; the
                    // form keeps its text.
                    DataProvider.Ins.Data.Entry(s).CurrentValues.SetValues(DataProvider.Ins.Data.Entry(s).OriginalValues);
                    DataProvider.Ins.Data.Entry(s).State = System.Data.Entity.EntityState.Unchanged;
                    return;
                }

                // Only the fields are cleared; Selected_Item stays set, so the delete check still
                // passes for the same row.
                Supplier_Name = null;
                Supplier_Phone = null;
                Supplier_Address = null;
                Supplier_Note = null;
            });
            Delete_Unit_Command = new RelayCommand<Object>((p) => { if (Selected_Item == null) return false; return true; }, (p) =>
            {
                // The removal is staged in the context here and written only by SaveChanges below.
                var supplier = DataProvider.Ins.Data.Suppliers.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                DataProvider.Ins.Data.Suppliers.Remove(supplier);
                try
                {
                    DataProvider.Ins.Data.SaveChanges();
                }
                catch (Exception)
                {
                    // The supplier is kept, so no later save retries the failed removal; the form
                    // and the list stay as they were.
                    DataProvider.Ins.Data.Suppliers.Attach(supplier);
                    return;
                }
                Supplier_Name = null;
                Supplier_Phone = null;
                Supplier_Address = null;
                Supplier_Note = null;
                // The list entry is matched by Id rather than by reference; if none matches,
                // SingleOrDefault gives null and Remove finds nothing to remove.
                List_Supplier.Remove(List_Supplier.Where(c => c.Id == Selected_Item.Id).SingleOrDefault());
            });
        }
    }
}
