/*
 * Backs a product management form. It loads products, menu categories and units from the shared
 * DataProvider context into observable lists. Its commands add, edit, delete and toggle products
 * through that context and then patch the displayed list, and a search command rebuilds that list.
 * Displayed rows are Cus_Product_Category copies of Product_Categorys records, carrying the
 * category's Vn name and an image string from LoadImage. Selecting a row fills the form fields,
 * which Add and Edit read, save and then reset. WindowLoaded must run first, because selecting a
 * row reads List_Category and the list commands work on List_Product_Category.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.Entity;
using Billiards_Manage_Software.Helpers;
using Billiards_Manage_Software.Models;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Billiards_Manage_Software.ViewModels.MenuChildViewModels
{
    /// <summary>
    /// The form fields below hold one product being entered or edited. Add and Edit read them, and
    /// afterwards reset the names, prices, quantity and Active flag.
    /// </summary>
    class AddProductViewModels: BaseViewModels
    {
        

        private string _Vn_Product_Name;
        private string _Kr_Product_Name;
        private string _Search_Product_Key;
        private string _Product_Image;
        private int _Price_Input;
        private int _Price_Output;
        private int _Quantity;
        /// <summary>
        /// Menu categories are filled by WindowLoaded. The Selected_Item setter looks categories up
        /// here by Id, so this list must be set before a row is chosen.
        /// </summary>
        private ObservableCollection<Menu_Categorys> _List_Category;
        private Menu_Categorys _Selected_Category_Item;
        private Unit_Product _Selected_Unit_Item;
        private Cus_Product_Category _Selected_Item;
        
        private ObservableCollection<Cus_Product_Category> _List_Product_Category;
        private ObservableCollection<Unit_Product> _List_Unit;
        public ObservableCollection<Menu_Categorys> List_Category { get => _List_Category; set { _List_Category = value; OnPropertyChanged("List_Category"); } }
        public Menu_Categorys Selected_Category_Item { get => _Selected_Category_Item; set { _Selected_Category_Item = value; OnPropertyChanged("Selected_Category_Item"); } }

        public string Search_Product_Key { get => _Search_Product_Key; set { _Search_Product_Key = value; OnPropertyChanged("Search_Product_Key"); } }
        public string Product_Image { get => _Product_Image; set { _Product_Image = value; OnPropertyChanged("Product_Image"); } }
        public string Vn_Product_Name { get => _Vn_Product_Name; set { _Vn_Product_Name = value; OnPropertyChanged("Vn_Product_Name"); } }
        public string Kr_Product_Name { get => _Kr_Product_Name; set { _Kr_Product_Name = value; OnPropertyChanged("Kr_Product_Name"); } }
        public int Price_Input { get => _Price_Input; set { _Price_Input = value; OnPropertyChanged("Price_Input"); } }
        public int Price_Output { get => _Price_Output; set { _Price_Output = value; OnPropertyChanged("Price_Output"); } }
        public int Quantity { get => _Quantity; set { _Quantity = value; OnPropertyChanged("Quantity"); } }

        /// <summary>
        /// _Active starts true, so a fresh form adds active products, and Add and Edit set it back
        /// to true when they clear the form.
        /// </summary>
        bool _Active = true;
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; OnPropertyChanged("Active"); }
        }
        public Unit_Product Selected_Unit_Item { get => _Selected_Unit_Item; set { _Selected_Unit_Item = value; OnPropertyChanged("Selected_Unit_Item"); } }

       
        /// <summary>
        /// WindowLoaded and the search replace this collection as a whole, which raises the change
        /// notice. Add, Edit and Delete change the existing collection in place instead.
        /// </summary>
        public ObservableCollection<Cus_Product_Category> List_Product_Category { get => _List_Product_Category; set { _List_Product_Category = value; OnPropertyChanged("List_Product_Category"); } }
        public ObservableCollection<Unit_Product> List_Unit { get => _List_Unit; set { _List_Unit = value; OnPropertyChanged("List_Unit"); } }
        /// <summary>
        /// Selecting a row copies its values into the edit fields. The .Value reads throw if the
        /// prices or quantity are null.
        /// </summary>
        public Cus_Product_Category Selected_Item
        {
            get { return _Selected_Item; }
            set { _Selected_Item = value; OnPropertyChanged("Selected_Item");

                if (Selected_Item != null)
                {
                    Vn_Product_Name = Selected_Item.Vn_Product_Name;
                    Kr_Product_Name = Selected_Item.Kr_Product_Name;

                    // Rows store the unit by name, so the unit is found by matching Unit_Name.
                    // SingleOrDefault gives null when no unit matches and throws if two units
                    // share the name. A null Selected_Unit_Item then disables both Add and Edit.
                    var unit = DataProvider.Ins.Data.Unit_Product.Where(c => c.Unit_Name == Selected_Item.Unit_Product).SingleOrDefault();
                    Selected_Unit_Item = unit;
                    Price_Input = Selected_Item.Price_Input.Value;
                    Price_Output = Selected_Item.Price_Ouput.Value;
                    Quantity = Selected_Item.Quantity.Value;
                    // The row holds the picture's display string; the form takes the stored path,
                    // category and active flag, which Edit writes back.
                    var stored = DataProvider.Ins.Data.Product_Categorys.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                    // stored is null if the record has left the database since the list was built,
                    // and this line then throws.
                    Product_Image = stored.Product_Image;
                    // A Category_Id with no match in List_Category leaves Selected_Category_Item
                    // null, which blocks Add but not Edit.
                    Selected_Category_Item = List_Category.Where(c => c.Id == stored.Category_Id).SingleOrDefault();
                    // The stored byte 1 means active. Any other value shows as unchecked.
                    Active = stored.Active == 1;


                }

            }
        }


       
        /// <summary>
        /// The commands are created in the constructor. Each execute part catches its exceptions
        /// and shows the message in a MessageBox instead of letting them propagate.
        /// </summary>
        public ICommand WindowLoaded { get; set; }
        public ICommand Add_Unit_Command { get; set; }
        public ICommand Add_Product_Category { get; set; }
        public ICommand Auto_Search_Product { get; set; }
        public ICommand Browse_Image_Command { get; set; }
        public ICommand Edit_Product_Category { get; set; }
    
        public ICommand Update_Active_Command { get; set; }
        public ICommand Delete_This_Product { get; set; }
        


        public AddProductViewModels()
        {
           


            // Builds the display list. All products are read into memory first; then each product
            // gets its category looked up by Category_Id, one query per product, and has its
            // fields copied into a Cus_Product_Category.
            WindowLoaded = new RelayCommand<Object>((p) => { return true; }, (p) =>
            {
                try
                {
                    // The products are copied into a collection before the loop, so the per-row
                    // category queries do not run while this query is still being read.
                    var PCategorys = new ObservableCollection<Product_Categorys>(DataProvider.Ins.Data.Product_Categorys);
                    List_Category = new ObservableCollection<Menu_Categorys>(DataProvider.Ins.Data.Menu_Categorys);

                    List_Product_Category = new ObservableCollection<Cus_Product_Category>();
                    foreach (var x in PCategorys)
                    {

                        Cus_Product_Category item = new Cus_Product_Category();
                        var category = DataProvider.Ins.Data.Menu_Categorys.Where(c => c.Id == x.Category_Id).SingleOrDefault();

                        // A product whose Category_Id matches no category keeps a null
                        // Category_Name.
                        if (category != null)
                        {
                            item.Category_Name = category.Vn_Category_Name;
                        }
                        item.Id = x.Id;
                        item.Kr_Product_Name = x.Kr_Product_Name;
                        item.Vn_Product_Name = x.Vn_Product_Name;
                        item.Price_Ouput = x.Price_Ouput;
                        item.Quantity = x.Quantity;
                        item.Unit_Product = x.Unit_Product;
                        item.Active = (byte)x.Active;
                        item.Price_Input = x.Price_Input;
                        // An empty or missing path stays null. Otherwise the row holds the
                        // ToString() text of LoadImage's result while the database keeps the path
                        // itself, which is why the Selected_Item setter re-reads the stored path.
                        if (string.IsNullOrEmpty(x.Product_Image))
                        {
                            item.Product_Image = null;
                        }
                        else
                        {
                            item.Product_Image = LoadImage.LoadImageSource(x.Product_Image).ToString();
                        }
                        List_Product_Category.Add(item);
                    }
                    // Units are loaded last, so if anything above throws, List_Unit stays unset.
                    List_Unit = new ObservableCollection<Unit_Product>(DataProvider.Ins.Data.Unit_Product);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            });
            


            // Copies a picked file into an Images folder under the current working directory with
            // a new name, and points Product_Image at the copy.
            Browse_Image_Command = new RelayCommand<Object>((p) => { return true; }, (p) =>
            {
                try
                {
                    OpenFileDialog dialog = new OpenFileDialog();
                    dialog.DefaultExt = ".jpg";
                    // The filter accepts every file type despite its label.
                    dialog.Filter = "All Image Files | *.*";
                    var outPutResult = dialog.ShowDialog();

                    // Seconds since 1970 on the local clock, rounded by Convert.ToInt32 to a whole
                    // number, make the copied name differ from one second to the next. The value
                    // is computed even when the dialog is cancelled.
                    DateTime epoch = new DateTime(1970, 1, 1);
                    DateTime datePesent = DateTime.Now;
                    double timeAfter = datePesent.Subtract(epoch).TotalSeconds;
                    timeAfter = Convert.ToInt32(timeAfter);
                    if (outPutResult == true)
                    {
                        string file = Path.GetFileName(dialog.FileName);

                        // The number is appended after the full file name, extension included.
                        // Picking cue.jpg when the count is N gives Images\cue.jpgN, so the copy
                        // no longer ends in .jpg. Environment.CurrentDirectory is the process's
                        // working directory, which can differ from the program's folder.
                        var newname = System.IO.Path.Combine(Environment.CurrentDirectory + "\\Images\\",file + timeAfter.ToString());
                      
                        // Product_Image is set after the copy, so if File.Copy throws (for
                        // example, a missing Images folder or the same second reused), the form
                        // keeps its former path.
                        File.Copy(dialog.FileName, newname);
                        Product_Image = newname;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            });

            // The button's Tag carries the product Id. The record is removed and saved only after
            // a Yes on the confirmation box, and the display row is removed only after that, so
            // the list changes only once the delete is stored.
            Delete_This_Product = new RelayCommand<object>((p) => 
            { return true; }, (p) =>
            {
                // If p is not a Button, button is null and reading Tag throws inside the try, so
                // only a message box appears.
                var button = p as Button;
                try
                {
                    int Id_Product = Convert.ToInt32(button.Tag);
                    var itemDelete = DataProvider.Ins.Data.Product_Categorys.Where(c => c.Id == Id_Product).SingleOrDefault();
                    if (itemDelete != null)
                    {

                        if (MessageBox.Show("Bạn chắc chắn muốn xóa chứ ?", "????", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        {

                            DataProvider.Ins.Data.Product_Categorys.Remove(itemDelete);
                            DataProvider.Ins.Data.SaveChanges();

                            // The row is found by Id. If it is not displayed, for example after a
                            // search left it out, row is null and Remove returns false without
                            // changing the list.
                            var row = List_Product_Category.Where(c => c.Id == Id_Product).SingleOrDefault();
                            List_Product_Category.Remove(row);

                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            });

            // Bound to a per-row checkbox. The checkbox state becomes 1 or 0 and is saved straight
            // to the product named by the checkbox's Tag, without touching the form fields.
            Update_Active_Command = new RelayCommand<object>((p) =>
            { return true; }, (p) =>
            {
                try
                {
                    // IsChecked.Value throws when the checkbox is in its indeterminate (null)
                    // state, and the outer catch then shows the message.
                    bool ActiveOutput = (p as CheckBox).IsChecked.Value;
                    // This local Active hides the Active property inside the lambda, so the form's
                    // own Active flag is left alone.
                    byte Active = 0;
                    if (ActiveOutput)
                    {
                        Active = 1;
                    }


                    int Id_Product = Convert.ToInt32((p as CheckBox).Tag.ToString());
                    var product = DataProvider.Ins.Data.Product_Categorys.Where(c => c.Id == Id_Product).SingleOrDefault();
                    // product is null when no record has this Id, and the assignment then throws
                    // into the outer catch.
                    product.Active = Active;
                    try
                    {
                        DataProvider.Ins.Data.SaveChanges();
                    }
                    catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
                    {
                        // Each validation error wraps the previous exception. With two errors, the
                        // thrown exception carries the second message, the first is nested inside
                        // it, and dbEx is innermost. The outer catch shows only the outermost
                        // message.
                        Exception raise = dbEx;
                        foreach (var validationErrors in dbEx.EntityValidationErrors)
                        {
                            foreach (var validationError in validationErrors.ValidationErrors)
                            {
                                string message = string.Format("{0}:{1}",
                                    validationErrors.Entry.Entity.ToString(),
                                    validationError.ErrorMessage);
                                // raise a new exception nesting
                                // the current instance as InnerException
                                raise = new InvalidOperationException(message, raise);
                            }
                        }
                        throw raise;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }



            });

            // Add is enabled only with a category, a unit, at least one name, and no stored
            // product with the same pair of names. Both names must match: a stored product named A
            // and B blocks A with B but not A with C. The duplicate query runs against the
            // database each time the command state is re-evaluated.
            Add_Product_Category = new RelayCommand<Object>((p) =>
            {
                if (this.Selected_Category_Item == null)
                {
                    return false;
                }
                if ((string.IsNullOrEmpty(this.Vn_Product_Name)) && (string.IsNullOrEmpty(this.Kr_Product_Name)))
                {
                    return false;

                }

                if (this.Selected_Unit_Item == null)
                {
                    return false;
                }

                var sameNames = DataProvider.Ins.Data.Product_Categorys.Where   (
                    c => c.Kr_Product_Name == this.Kr_Product_Name && c.Vn_Product_Name == this.Vn_Product_Name);
                if (sameNames.Count() > 0)
                {
                    return false;
                }

                return true;

            }, (p) =>
            {
                try
                {
                   
                    // A new product is stored active or not as the Active checkbox shows.
                    var product = new Product_Categorys()
                    {
                        Vn_Product_Name = Vn_Product_Name,
                        Kr_Product_Name = this.Kr_Product_Name,
                        Price_Input = this.Price_Input,
                        Price_Ouput = this.Price_Output,
                        Quantity = this.Quantity,
                        Product_Image = this.Product_Image,
                        Unit_Product = this.Selected_Unit_Item.Unit_Name,
                        Active = (byte)(this.Active ? 1 : 0),
                        Category_Id = this.Selected_Category_Item.Id,
                        Created_Date = DateTime.Now
                    };

                    DataProvider.Ins.Data.Product_Categorys.Add(product);
                    // SaveChanges fills in product.Id, which the display row below reuses.
                    // For that reason the row must be built after the save.
                    DataProvider.Ins.Data.SaveChanges();


                    // The second LoadImage call, for the text, is made only when the first call
                    // returned something. A null result leaves the row's image null.
                    var loadImage = LoadImage.LoadImageSource(Product_Image);
                    string urlOutPut = null;
                    if (loadImage != null)
                    {
                        urlOutPut = LoadImage.LoadImageSource(Product_Image).ToString();
                    }



                    // The display row takes the category's Vn name, as the rows built on load do.
                    var row = new Cus_Product_Category()
                    {
                        Id = product.Id,
                        Vn_Product_Name = Vn_Product_Name,
                        Kr_Product_Name = this.Kr_Product_Name,
                        Price_Input = this.Price_Input,
                        Price_Ouput = this.Price_Output,
                        Quantity = this.Quantity,
                        Product_Image = urlOutPut,
                        Category_Name = this.Selected_Category_Item.Vn_Category_Name,
                        Unit_Product = this.Selected_Unit_Item.Unit_Name,
                        Active = (byte)(this.Active ? 1 : 0),
                        Created_Date = DateTime.Now
                    };
                    this.List_Product_Category.Add(row);




                    // Only the names, prices, quantity and Active are reset. Product_Image and the
                    // chosen category and unit stay, so the next product starts with them.
                    Vn_Product_Name = null;
                    Kr_Product_Name = null;
                    Price_Input = 0;
                    Price_Output = 0;
                    Quantity = 0;
                  
                    Active = true;
                    // Setting Selected_Item to null only raises the change notice, because the
                    // setter copies nothing when the value is null.
                    Selected_Item = null;


                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            });

            // Edit needs a selected row, a unit and at least one name filled. Unlike Add, it does
            // not check for duplicate names.
            Edit_Product_Category = new RelayCommand<Object>((p) =>
            {
                if (Selected_Item == null || this.Selected_Unit_Item == null)
                {
                    return false;
                }

                if ((string.IsNullOrEmpty(this.Vn_Product_Name)) && (string.IsNullOrEmpty(this.Kr_Product_Name)))
                {
                    return false;

                }


                return true;

            }, (p) =>
            {
                try
                {
                    // Active is turned into the stored byte once and used for both the record and
                    // the row.
                    int activeValue = Active == true ? 1 : 0;
                    // The record is looked up fresh by the selected row's Id, and every form field
                    // is written onto it.
                    var product = DataProvider.Ins.Data.Product_Categorys.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();

                    product.Vn_Product_Name = this.Vn_Product_Name;
                    product.Kr_Product_Name = this.Kr_Product_Name;
                    product.Price_Input = this.Price_Input;
                    product.Price_Ouput = this.Price_Output;
                    product.Quantity = this.Quantity;
                    product.Product_Image = this.Product_Image;
                    try
                    {
                        // Without a selected category, reading Id throws a NullReferenceException,
                        // and the catch turns that into a Category_Id of 0.
                        product.Category_Id = this.Selected_Category_Item.Id;
                    }
                    catch
                    {
                        product.Category_Id = 0;
                    }
                    product.Unit_Product = this.Selected_Unit_Item.Unit_Name;
                    product.Active = (byte)activeValue;
                    DataProvider.Ins.Data.SaveChanges();

                    // row is the Selected_Item object itself, so its fields are changed in place
                    // rather than replaced.
                    var row = Selected_Item;
                    row.Vn_Product_Name = this.Vn_Product_Name;
                    row.Kr_Product_Name = this.Kr_Product_Name;
                    row.Price_Input = this.Price_Input;
                    row.Price_Ouput = this.Price_Output;
                    row.Quantity = this.Quantity;
                    // As on load, the row gets LoadImage's text for a path and null when there is
                    // none.
                    if (string.IsNullOrEmpty(this.Product_Image))
                    {
                        row.Product_Image = null;
                    }
                    else
                    {
                        row.Product_Image = LoadImage.LoadImageSource(this.Product_Image).ToString();
                    }

                    row.Unit_Product = this.Selected_Unit_Item.Unit_Name;
                    row.Active = (byte)activeValue;
                    // Clearing Selected_Item disables Edit until another row is chosen. The fields
                    // are then reset as Add resets them.
                    Selected_Item = null;

                    Vn_Product_Name = null;
                    Kr_Product_Name = null;
                    Price_Input = 0;
                    Price_Output = 0;
                    Quantity = 0;
                   
                    Active = true;
                    Selected_Item = null;




                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            });

           

            // For an empty or whitespace key, the search runs inside the can-execute check. Each
            // time the command state is re-evaluated with such a key, the list is rebuilt from the
            // products whose names contain the key and false is returned, so the button stays
            // disabled. With any other key the check returns true, and the execute part runs the
            // same rebuild.
            Auto_Search_Product = new RelayCommand<Object>((p) =>
            {
                if (string.IsNullOrEmpty(Search_Product_Key) || string.IsNullOrWhiteSpace(Search_Product_Key))
                {
                    try
                    {
                        // Each match becomes a new row with the same fields as on load except
                        // Category_Name, which stays unset.
                        var categoryList = new ObservableCollection<Product_Categorys>(DataProvider.Ins.Data.Product_Categorys.Where(c => c.Kr_Product_Name.Contains(Search_Product_Key) || c.Vn_Product_Name.Contains(Search_Product_Key)));
                        List_Product_Category = new ObservableCollection<Cus_Product_Category>();
                        foreach (var item in categoryList)
                        {
                            var row = new Cus_Product_Category()
                            {
                                Id = item.Id,
                                Kr_Product_Name = item.Kr_Product_Name,
                                Vn_Product_Name = item.Vn_Product_Name,
                                Price_Ouput = item.Price_Ouput,
                                Quantity = item.Quantity,
                                Unit_Product = item.Unit_Product,
                                Active = (byte)item.Active,
                                Price_Input = item.Price_Input,

                            };
                            if (!string.IsNullOrEmpty(item.Product_Image))
                            {
                                row.Product_Image = LoadImage.LoadImageSource(item.Product_Image).ToString();
                            }
                            else
                            {
                                row.Product_Image = null;
                            }
                            List_Product_Category.Add(row);

                        }
                        // Returning false here, even after a successful rebuild, keeps the command
                        // disabled for an empty key.
                        return false;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }, (p) =>
            {
                try
                {
                    // The list is replaced by a new collection, so the old rows, including one
                    // that is still selected, are no longer displayed.
                    var categoryList = new ObservableCollection<Product_Categorys>(DataProvider.Ins.Data.Product_Categorys.Where(c => c.Kr_Product_Name.Contains(Search_Product_Key) || c.Vn_Product_Name.Contains(Search_Product_Key)));
                    List_Product_Category = new ObservableCollection<Cus_Product_Category>();
                    foreach (var item in categoryList)
                    {
                        var row = new Cus_Product_Category()
                        {
                            Id = item.Id,
                            Kr_Product_Name = item.Kr_Product_Name,
                            Vn_Product_Name = item.Vn_Product_Name,
                            Price_Ouput = item.Price_Ouput,
                            Quantity = item.Quantity,
                            Unit_Product = item.Unit_Product,
                            Active = (byte)item.Active,
                            Price_Input = item.Price_Input,

                        };
                        // As on load, a stored path becomes LoadImage's text, and an empty or
                        // missing path leaves the image null.
                        if (!string.IsNullOrEmpty(item.Product_Image))
                        {
                            row.Product_Image = LoadImage.LoadImageSource(item.Product_Image).ToString();
                        }
                        else
                        {
                            row.Product_Image = null;
                        }
                        List_Product_Category.Add(row);

                    }

                }

                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

            });

        }
    }
}
