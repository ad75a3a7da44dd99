/*
 * Lets the user add, edit and delete menu categories stored through DataProvider.Ins.Data.
 * WindowLoaded fills List_Category from the store. Picking a row copies its fields into the form
 * properties. Each command writes the form back with Fill where needed, saves, then calls Reset to
 * reload the list and clear the form. The form fields are shared by all three commands, so Edit
 * writes them onto whichever row Selected_Item holds.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Billiards_Manage_Software.Models;

namespace Billiards_Manage_Software.ViewModels.MenuChildViewModels
{
    /// <summary>
    /// View model for the menu category screen; the fields are both the add/edit form and the copy
    /// of the selected row. The product screen lists the same Menu_Categorys.
    /// </summary>
    class AddProductCategoryViewModels : BaseViewModels
    {
        private ObservableCollection<Menu_Categorys> _List_Category;
        public ObservableCollection<Menu_Categorys> List_Category { get => _List_Category; set { _List_Category = value; OnPropertyChanged(); } }

        private string _Vn_Category_Name;
        public string Vn_Category_Name { get => _Vn_Category_Name; set { _Vn_Category_Name = value; OnPropertyChanged(); } }

        private string _Kr_Category_Name;
        public string Kr_Category_Name { get => _Kr_Category_Name; set { _Kr_Category_Name = value; OnPropertyChanged(); } }

        private int? _Parent_Id;
        public int? Parent_Id { get => _Parent_Id; set { _Parent_Id = value; OnPropertyChanged(); } }

        private string _Image;
        public string Image { get => _Image; set { _Image = value; OnPropertyChanged(); } }

        /// <summary>
        /// Starts true so a new category is active unless unchecked; Reset puts it back to true.
        /// </summary>
        private bool _Actived = true;
        public bool Actived { get => _Actived; set { _Actived = value; OnPropertyChanged(); } }

        public ICommand Add_Category_Command { get; set; }
        public ICommand Edit_Category_Command { get; set; }
        public ICommand Delete_Category_Command { get; set; }
        public ICommand WindowLoaded { get; set; }

        private Menu_Categorys _Selected_Item;

        public Menu_Categorys Selected_Item
        {
            get => _Selected_Item;
            set
            {
                _Selected_Item = value; OnPropertyChanged();
                // A null selection, as Reset sets, leaves the fields as they are, which is why
                // Reset clears them one by one afterwards.
                if (Selected_Item != null)
                {
                    Vn_Category_Name = Selected_Item.Vn_Category_Name;
                    Kr_Category_Name = Selected_Item.Kr_Category_Name;
                    Parent_Id = Selected_Item.Parent_Id;
                    Image = Selected_Item.Image;
                    // The store keeps Actived as a number; only 1 checks the box, so 0 or any
                    // other value shows as inactive.
                    Actived = Selected_Item.Actived == 1;
                }
            }
        }

        public AddProductCategoryViewModels()
        {
            WindowLoaded = new RelayCommand<Object>((p) => { return true; }, (p) =>
            {
                List_Category = new ObservableCollection<Menu_Categorys>(DataProvider.Ins.Data.Menu_Categorys);
            });
            Add_Category_Command = new RelayCommand<Object>((p) =>
            {
                // One name in either language is enough: a Vietnamese name with an empty Korean
                // name enables Add, while both empty disables it.
                if (string.IsNullOrEmpty(Vn_Category_Name) && string.IsNullOrEmpty(Kr_Category_Name))
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                Menu_Categorys newItem = new Menu_Categorys();
                Fill(newItem);
                DataProvider.Ins.Data.Menu_Categorys.Add(newItem);
                DataProvider.Ins.Data.SaveChanges();
                Reset();
            });
            Edit_Category_Command = new RelayCommand<Object>((p) =>
            {
                if ((string.IsNullOrEmpty(Vn_Category_Name) && string.IsNullOrEmpty(Kr_Category_Name)) || Selected_Item == null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                // The stored row is looked up again by the selected row's Id, and Fill overwrites
                // all five of its fields with the form, including any left empty.
                var category = DataProvider.Ins.Data.Menu_Categorys.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                Fill(category);
                DataProvider.Ins.Data.SaveChanges();
                Reset();
            });
            Delete_Category_Command = new RelayCommand<Object>((p) => { if (Selected_Item == null) return false; return true; }, (p) =>
            {
                // Delete needs only a selection; the form's contents play no part.
                var category = DataProvider.Ins.Data.Menu_Categorys.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                DataProvider.Ins.Data.Menu_Categorys.Remove(category);
                DataProvider.Ins.Data.SaveChanges();
                Reset();
            });
        }

        /// <summary>
        /// Copies the form into a category, turning the Actived checkbox into 1 or 0.
        /// </summary>
        private void Fill(Menu_Categorys category)
        {
            category.Vn_Category_Name = Vn_Category_Name;
            category.Kr_Category_Name = Kr_Category_Name;
            category.Parent_Id = Parent_Id;
            category.Image = Image;
            category.Actived = Actived ? 1 : 0;
        }

        // Reloads the list (Image and Actived raise no change notice) and clears the form.
        private void Reset()
        {
            // A fresh collection from the store shows added, edited and removed rows alike.
            List_Category = new ObservableCollection<Menu_Categorys>(DataProvider.Ins.Data.Menu_Categorys);
            Selected_Item = null;
            Vn_Category_Name = null;
            Kr_Category_Name = null;
            Parent_Id = null;
            Image = null;
            Actived = true;
        }
    }
}
