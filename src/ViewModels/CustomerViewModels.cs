/*
 * Backs a customer screen. The window-loaded command fills List_Customers from
 * DataProvider.Ins.Data. Picking a row copies that customer into the editable fields and builds
 * its accumulation history. The add and edit commands validate those same fields, write them to
 * the Customers set and call SaveChanges, after which ResetAllInput clears the form. The search
 * command replaces List_Customers with a filtered query. The bound field properties are the only
 * state the commands share, so selecting a row overwrites whatever was typed.
 */
using Billiards_Manage_Software.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// Each property setter raises OnPropertyChanged with its own name, so the bound view refreshes
    /// after every assignment, including those made in code by Selected_Item and ResetAllInput.
    /// </summary>
    internal class CustomerViewModels : BaseViewModels
    {
        /// <summary>
        /// Rows for the history grid of the selected customer; each selection replaces it with a
        /// new collection instead of clearing it in place.
        /// </summary>
        private ObservableCollection<Cus_Accumulates> _List_Accumulates;
        /// <summary>
        /// Form defaults are today's date and zero for the three byte values, the same values
        /// ResetAllInput restores.
        /// </summary>
        private DateTime _Date_Of_Birth = DateTime.Now;
        private string _Real_Name;
        private string _Display_Name;
        private string _Number_Phone;
        private byte? _Accumulate = 0;
        private string _Auto_Search_Key;
        private byte? _Discount_Product = 0;
        private byte? _Discount = 0;
        private ObservableCollection<Customer> _List_Customers;
        private Customer _Selected_Item;

        public ObservableCollection<Cus_Accumulates> List_Accumulates
        {
            get { return _List_Accumulates; }
            set { _List_Accumulates = value; OnPropertyChanged("List_Accumulates"); }
        }

        public string Real_Name
        {
            get { return _Real_Name; }
            set { _Real_Name = value; OnPropertyChanged("Real_Name"); }
        }

        public string Auto_Search_Key
        {
            get { return _Auto_Search_Key; }
            set { _Auto_Search_Key = value; OnPropertyChanged("Auto_Search_Key"); }
        }

        public string Display_Name
        {
            get { return _Display_Name; }
            set { _Display_Name = value; OnPropertyChanged("Display_Name"); }
        }

        public string Number_Phone
        {
            get { return _Number_Phone; }
            set { _Number_Phone = value; OnPropertyChanged("Number_Phone"); }
        }

        public DateTime Date_Of_Birth
        {
            get { return _Date_Of_Birth; }
            set { _Date_Of_Birth = value; OnPropertyChanged("Date_Of_Birth"); }
        }

        public ObservableCollection<Customer> List_Customers
        {
            get { return _List_Customers; }
            set { _List_Customers = value; OnPropertyChanged("List_Customers"); }
        }

        public Customer Selected_Item
        {
            get { return _Selected_Item; }
            set
            {


                // The field is set and announced before the copy below, so the getter already
                // returns the new customer. Assigning null leaves the form fields and
                // List_Accumulates as they were.
                _Selected_Item = value; OnPropertyChanged("Selected_Item");

                if (Selected_Item != null)
                {
                    Display_Name = Selected_Item.Display_Name;
                    Real_Name = Selected_Item.Real_Name;
                    Number_Phone = Selected_Item.Number_Phone;
                    // A customer stored without a birth date shows today's date, as a new one does.
                    Date_Of_Birth = Selected_Item.Date_Of_Birth ?? DateTime.Now;
                    Discount = Selected_Item.Discount;
                    Discount_Product = Selected_Item.Discount_Product;
                    Accumulate = Selected_Item.Accumulate;

                    List_Accumulates = new ObservableCollection<Cus_Accumulates>();

                    // Only Accumulate records whose Id_Customer matches the selected customer are
                    // loaded, in the order the query returns them.
                    ObservableCollection<Accumulate> data = new ObservableCollection<Accumulate>(DataProvider.Ins.Data.Accumulates.Where(c=>c.Id_Customer == Selected_Item.Id));
                    // Count gives each row a 1-based sequence number: three records get Stt 1, 2
                    // and 3.
                    int Count = 0;
                    foreach(Accumulate Item in data)
                    {
                        Count++;
                        Cus_Accumulates cus_Accumulate = new Cus_Accumulates();
                        cus_Accumulate.Accumulate = Item;
                        // Each row looks up the customer name and the staff name by id, one query
                        // apiece.
                        cus_Accumulate.Customer_Name = DataProvider.Ins.Data.Customers.Where(c => c.Id == Item.Id_Customer).SingleOrDefault().Real_Name;
                        cus_Accumulate.Staff_Name = DataProvider.Ins.Data.Users.Where(c => c.Id == Item.Id_Staff).SingleOrDefault().Real_Name;
                        cus_Accumulate.Stt = Count;
                        List_Accumulates.Add(cus_Accumulate);
                    }
                }
            }
        }

        public byte? Accumulate
        {
            get { return _Accumulate; }
            set { _Accumulate = value; OnPropertyChanged("Accumulate"); }
        }

        public byte? Discount
        {
            get { return _Discount; }
            set { _Discount = value; OnPropertyChanged("Discount"); }
        }

        public byte? Discount_Product
        {
            get { return _Discount_Product; }
            set { _Discount_Product = value; OnPropertyChanged("Discount_Product"); }
        }

        public ICommand Add_Unit_Command { get; set; }

        public ICommand Windowloaded { get; set; }

        public ICommand Auto_Search_Customer { get; set; }

        public ICommand Edit_Unit_Command { get; set; }

        public CustomerViewModels()
        {
            // Loads every customer when the window signals it has loaded; until then
            // List_Customers stays null.
            Windowloaded = new RelayCommand<Object>((p) => { return true; }, (p) =>
            {
                List_Customers = new ObservableCollection<Customer>(DataProvider.Ins.Data.Customers);
            }
            );

            Add_Unit_Command = new RelayCommand<Object>((p) =>
            {
                // Adding is allowed only when real name, display name and phone are all filled,
                // and only if no stored customer already has exactly that phone number, so the
                // phone acts as a uniqueness key.
                if (String.IsNullOrEmpty(Real_Name) || String.IsNullOrEmpty(Display_Name) || String.IsNullOrEmpty(Number_Phone))
                {
                    return false;
                }
                var display = DataProvider.Ins.Data.Customers.Where(c => c.Number_Phone == Number_Phone).SingleOrDefault();
                if (display != null)
                {
                    return false;
                }
                return true;
            }, (p) =>
            {
                Customer Item = new Customer();
                // A customer created here has no account or password, and Created_Date is stamped
                // with the current time.
                Item.Accounnt = null;
                Item.Password = null;
                Item.Real_Name = Real_Name;
                Item.Display_Name = Display_Name;
                Item.Number_Phone = Number_Phone;
                Item.Date_Of_Birth = Date_Of_Birth;
                Item.Accumulate = Accumulate;
                Item.Discount = Discount;
                Item.Discount_Product = Discount_Product;
                Item.Created_Date = DateTime.Now;

                // The entity is saved first and then appended to the shown list. ResetAllInput
                // then clears both the form and the selection.
                DataProvider.Ins.Data.Customers.Add(Item);
                DataProvider.Ins.Data.SaveChanges();
                List_Customers.Add(Item);
                ResetAllInput();


            });

            Edit_Unit_Command = new RelayCommand<Object>((p) =>
            {
                if (String.IsNullOrEmpty(Real_Name) || String.IsNullOrEmpty(Display_Name) || String.IsNullOrEmpty(Number_Phone))
                {
                    return false;
                }

                if (Selected_Item == null)
                {
                    return false;
                }

                // The duplicate-phone check runs only when the phone was changed, so keeping a
                // customer's own number does not block the save.
                if (Selected_Item.Number_Phone != Number_Phone)
                {
                    var display = DataProvider.Ins.Data.Customers.Where(c => c.Number_Phone == Number_Phone).SingleOrDefault();
                    if (display != null)
                    {
                        return false;
                    }
                }
                return true;
            }, (p) =>
            {
                // The stored entity is fetched again by Selected_Item's id and changed field by
                // field. List_Customers is not rebuilt; it shows the entities as held.
                Customer s = DataProvider.Ins.Data.Customers.Where(c => c.Id == Selected_Item.Id).SingleOrDefault();
                s.Real_Name = Real_Name;
                s.Display_Name = Display_Name;
                s.Number_Phone = Number_Phone;
                s.Date_Of_Birth = Date_Of_Birth;
                s.Accumulate = Accumulate;
                s.Discount = Discount;
                s.Discount_Product = Discount_Product;
                DataProvider.Ins.Data.SaveChanges();

                // Clearing also sets Selected_Item to null, which leaves List_Accumulates showing
                // the last customer's history.
                ResetAllInput();
            });

            Auto_Search_Customer = new RelayCommand<Object>((p) => 
            {
                // The can-execute check itself reloads the full list whenever the key is empty or
                // whitespace, so clearing the search box restores every customer without the
                // command being run.
                if(string.IsNullOrEmpty(Auto_Search_Key) || string.IsNullOrWhiteSpace(Auto_Search_Key))
                {
                    List_Customers = new ObservableCollection<Customer>(DataProvider.Ins.Data.Customers);
                    return false;
                }    
                return true;
            }, (p) => 
            {
                // Matches customers whose real name, display name or phone contains the key as a
                // substring. For example, the key 09 finds every phone containing 09.
                List_Customers = new ObservableCollection<Customer>(DataProvider.Ins.Data.Customers.Where(c=> c.Real_Name.Contains(Auto_Search_Key) 
                                                                                                                || c.Display_Name.Contains(Auto_Search_Key)
                                                                                                                || c.Number_Phone.Contains(Auto_Search_Key)));
            });
        }
        /// <summary>
        /// Restores the same defaults the fields start with, then clears the selection. A null
        /// selection copies nothing back, so the cleared fields stay empty.
        /// </summary>
        public void ResetAllInput()
        {
            Real_Name = null;
            Display_Name = null;
            Number_Phone = null;
            Date_Of_Birth = DateTime.Now;
            Discount = 0;
            Discount_Product = 0;
            Accumulate = 0;
            Selected_Item = null;
        }
    }
}
