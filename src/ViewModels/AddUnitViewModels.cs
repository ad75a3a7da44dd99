/*
 * Backs a form for product units: one name field, a list of units loaded from the shared data
 * context when WindowLoaded runs, and a selected row whose name is copied into the field. Add and
 * edit both refuse a name equal to one already stored, and each command saves at once before
 * updating the list or row and clearing the field. Delete removes the selected object from the
 * list by reference, so the selection must come from that list.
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
    class AddUnitViewModels : BaseViewModels
    {
        private ObservableCollection<Unit_Product> _List_Unit;  

        public ObservableCollection<Unit_Product> List_Unit { get => _List_Unit; set { _List_Unit = value; OnPropertyChanged(); } }
        private string _Id;

        public string Id { get => _Id; set { _Id = value; OnPropertyChanged(); } }

        private string _Unit_Name;
        public string Unit_Name { get => _Unit_Name; set { _Unit_Name = value; OnPropertyChanged(); } }

        public ICommand Add_Unit_Command { get; set; }
        public ICommand Edit_Unit_Command { get; set; }
        public ICommand Delete_Unit_Command { get; set; }
        public ICommand WindowLoaded { get; set; }

        private Unit_Product _Selected_Item;

        /// <summary>
        /// Selecting a unit copies its name into the field; a null selection leaves the field as it
        /// is.
        /// </summary>
        public Unit_Product Selected_Item { 
            get=>_Selected_Item;  
            set 
            { 
                _Selected_Item = value; OnPropertyChanged(); 
                if (Selected_Item != null)
                {
                    Unit_Name = Selected_Item.Unit_Name;
                }

            } 
        }


        public AddUnitViewModels()
        {

            WindowLoaded = new RelayCommand<Object>((p) => { return true; }, (p) =>
            {
                List_Unit = new ObservableCollection<Unit_Product>(DataProvider.Ins.Data.Unit_Product);
            });
            // With a unit named Box stored, typing Box makes the count 1 and the check false,
            // while an unused name passes.
            Add_Unit_Command = new RelayCommand<Object>((p) => 
            {
                if (string.IsNullOrEmpty(Unit_Name))
                {
                    return false;
                }
                var check = DataProvider.Ins.Data.Unit_Product.Where(c => c.Unit_Name == Unit_Name).Count();
                if (check > 0)
                {
                    return false;
                }
                return true; 
            }, (p) =>
            {
                Unit_Product newItem = new Unit_Product();
                newItem.Unit_Name = Unit_Name;
                DataProvider.Ins.Data.Unit_Product.Add(newItem);
                // The unit joins the list only after SaveChanges returns, so an exception there
                // leaves the list and the field unchanged.
                DataProvider.Ins.Data.SaveChanges();
                
                Unit_Name = null;
                List_Unit.Add(newItem);
            });
            // The duplicate check also matches the selected unit itself, so saving it under its
            // current name is refused; the name has to change.
            Edit_Unit_Command = new RelayCommand<Object>((p) => 
            {
                if (string.IsNullOrEmpty(Unit_Name) || Selected_Item==null)
                {
                    return false;
                }
                var check = DataProvider.Ins.Data.Unit_Product.Where(c => c.Unit_Name == Unit_Name).Count();
                if (check > 0)
                {
                    return false;
                }
                return true; 
            }, (p) => 
            {
                var unit = DataProvider.Ins.Data.Unit_Product.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                unit.Unit_Name = Unit_Name;
               
                DataProvider.Ins.Data.SaveChanges();
                // The selected object is given the new name as well, so its row in the list shows
                // it, and then both field and selection are cleared.
                Selected_Item.Unit_Name = Unit_Name;
                Unit_Name = null;
                Selected_Item = null;

               
            });
            Delete_Unit_Command = new RelayCommand<Object>((p) => {if (Selected_Item == null) return false; return true; }, (p) =>
            {
                var Unit = DataProvider.Ins.Data.Unit_Product.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                DataProvider.Ins.Data.Unit_Product.Remove(Unit);
                DataProvider.Ins.Data.SaveChanges();
                Unit_Name = null;
                // ObservableCollection.Remove matches by reference, so this takes out the row only
                // when Selected_Item is an element of List_Unit; the selection itself is not
                // cleared.
                List_Unit.Remove(Selected_Item);
            });
        }
    }
}
