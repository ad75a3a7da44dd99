/*
 * Drives the customer page's view model through its commands against a FakeContext with two seeded
 * customers. It checks adding, editing, phone uniqueness, search, and the accumulation history
 * shown for a selected row. Each test installs a fresh context and seeds its rows before Loaded
 * runs Windowloaded, so the list is read after every row is in place.
 */
using System;
using System.Linq;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    public class CustomerTests
    {
        /// <summary>
        /// Seeds customer 1 (phone 0901, Accumulate 5) and customer 2 (phone 0902, no Accumulate)
        /// and only then runs Windowloaded, so List_Customers holds these and any rows the test
        /// added beforehand.
        /// </summary>
        private static CustomerViewModels Loaded(FakeContext data)
        {
            data.Customers.Add(new Customer { Id = 1, Real_Name = "Nguyễn Văn An", Display_Name = "An", Number_Phone = "0901", Date_Of_Birth = new DateTime(1990, 1, 2), Accumulate = 5 });
            data.Customers.Add(new Customer { Id = 2, Real_Name = "Kim Min", Display_Name = "Min", Number_Phone = "0902", Date_Of_Birth = new DateTime(1985, 3, 4) });
            CustomerViewModels vm = new CustomerViewModels();
            vm.Windowloaded.Execute(null);
            return vm;
        }

        [Fact]
        public void AddSavesTheFormAsANewCustomer()
        {
            FakeContext data = FakeContext.Install();
            CustomerViewModels vm = Loaded(data);
            vm.Real_Name = "Lê Thị Hoa"; vm.Display_Name = "Hoa"; vm.Number_Phone = "0903"; vm.Discount = 10;
            Assert.True(vm.Add_Unit_Command.CanExecute(null));
            vm.Add_Unit_Command.Execute(null);
            Customer added = data.Customers.Single(c => c.Number_Phone == "0903");
            // Id 3 is expected as the next number after the two seeded customers; Discount is
            // compared as byte? because boxing must match the entity's own type for Equal to pass.
            Assert.Equal(new object[] { "Lê Thị Hoa", "Hoa", (byte?)10, 3 }, new object[] { added.Real_Name, added.Display_Name, added.Discount, added.Id });
            Assert.Equal(1, data.Saves);
            Assert.Contains(added, vm.List_Customers);
            // After a save the form is cleared, so the next Add starts from an empty form.
            Assert.Null(vm.Real_Name);
        }

        [Fact]
        public void EditWritesTheFormIntoTheSelectedCustomer()
        {
            FakeContext data = FakeContext.Install();
            CustomerViewModels vm = Loaded(data);
            // Selecting a row copies it into the form, which is why the phone reads 0902 without
            // being typed.
            vm.Selected_Item = vm.List_Customers.Single(c => c.Id == 2);
            Assert.Equal("0902", vm.Number_Phone);
            vm.Display_Name = "Min K"; vm.Accumulate = 7;
            Assert.True(vm.Edit_Unit_Command.CanExecute(null));
            vm.Edit_Unit_Command.Execute(null);
            Customer stored = data.Customers.Single(c => c.Id == 2);
            // Only the edited fields change; Real_Name and the phone come back exactly as the
            // selection put them into the form.
            Assert.Equal(new object[] { "Kim Min", "Min K", "0902", (byte?)7 }, new object[] { stored.Real_Name, stored.Display_Name, stored.Number_Phone, stored.Accumulate });
            Assert.Equal(1, data.Saves);
            Assert.Null(vm.Selected_Item);
        }

        [Fact]
        public void APhoneNumberOfAnotherCustomerBlocksAddAndEdit()
        {
            CustomerViewModels vm = Loaded(FakeContext.Install());
            // 0901 is customer 1's phone, so Add must refuse a new customer with it.
            vm.Real_Name = "Trần Bình"; vm.Display_Name = "Bình"; vm.Number_Phone = "0901";
            Assert.False(vm.Add_Unit_Command.CanExecute(null));
            // Selecting customer 2 replaces the form with its own values, so its own phone 0902
            // does not block Edit, while typing customer 1's phone does.
            vm.Selected_Item = vm.List_Customers.Single(c => c.Id == 2);
            Assert.True(vm.Edit_Unit_Command.CanExecute(null));
            vm.Number_Phone = "0901";
            Assert.False(vm.Edit_Unit_Command.CanExecute(null));
        }

        [Fact]
        public void SearchFiltersByNameOrPhoneAndAnEmptyKeyShowsAll()
        {
            CustomerViewModels vm = Loaded(FakeContext.Install());
            // 0902 matches customer 2 by phone, so the search leaves one row.
            vm.Auto_Search_Key = "0902";
            Assert.True(vm.Auto_Search_Customer.CanExecute(null));
            vm.Auto_Search_Customer.Execute(null);
            Assert.Equal("Kim Min", vm.List_Customers.Single().Real_Name);
            // A key of only whitespace disables the search, and List_Customers shows both
            // customers again with no Execute, so setting the key alone restores the full list.
            vm.Auto_Search_Key = " ";
            Assert.False(vm.Auto_Search_Customer.CanExecute(null));
            Assert.Equal(2, vm.List_Customers.Count);
        }

        [Fact]
        public void SelectingACustomerListsTheirAccumulationHistory()
        {
            FakeContext data = FakeContext.Install();
            data.Users.Add(new User { Id = 4, Real_Name = "Thu ngân" });
            // Records 1 and 3 belong to customer 1 and record 2 to customer 2. The expected lines
            // show rows numbered 1 and 2 in stored order, with names joined from Customers and
            // Users by Id_Customer and Id_Staff, and record 2 left out.
            data.Accumulates.Add(new Accumulate { Id = 1, Id_Customer = 1, Id_Staff = 4, A_Start = 0, A_Plus = 3, A_Current = 3 });
            data.Accumulates.Add(new Accumulate { Id = 2, Id_Customer = 2, Id_Staff = 4, A_Plus = 9 });
            data.Accumulates.Add(new Accumulate { Id = 3, Id_Customer = 1, Id_Staff = 4, A_Start = 3, A_Plus = 2, A_Current = 5 });
            CustomerViewModels vm = Loaded(data);
            vm.Selected_Item = vm.List_Customers.Single(c => c.Id == 1);
            Assert.Equal(new[] { "1 Nguyễn Văn An Thu ngân 3", "2 Nguyễn Văn An Thu ngân 5" },
                vm.List_Accumulates.Select(a => a.Stt + " " + a.Customer_Name + " " + a.Staff_Name + " " + a.Accumulate.A_Current));
        }

        [Fact]
        public void SelectingACustomerWithNoBirthDateFillsTheFormAndHistory()
        {
            FakeContext data = FakeContext.Install();
            // Customer 3 has no Date_Of_Birth and no Display_Name, so selecting it must fill the
            // form from nulls and still load its single history row.
            data.Customers.Add(new Customer { Id = 3, Real_Name = "Phạm Lan", Number_Phone = "0903", Discount = 5 });
            data.Users.Add(new User { Id = 4, Real_Name = "Thu ngân" });
            data.Accumulates.Add(new Accumulate { Id = 1, Id_Customer = 3, Id_Staff = 4, A_Current = 2 });
            CustomerViewModels vm = Loaded(data);
            vm.Selected_Item = vm.List_Customers.Single(c => c.Id == 3);
            Assert.Equal((byte?)5, vm.Discount);
            Assert.Equal("Thu ngân", Assert.Single(vm.List_Accumulates).Staff_Name);
        }
    }
}
