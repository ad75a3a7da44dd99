/*
 * Runs the product-side catalogue view models against a FakeContext: units, suppliers and menu
 * categories through add, edit and delete. It also covers duplicate checks on unit names and
 * supplier phones, a delete whose save fails, and how a selected product row fills the product
 * form. Each test seeds the context first, then reads both the context's sets and the view model's
 * lists to check that they agree.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels;
using Billiards_Manage_Software.ViewModels.MenuChildViewModels;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    /// <summary>
    /// The product and menu pages. Goods received (AddInputOrderViewModels) is not here: the view
    /// model holds Visibility fields and its commands take a Window, a TextBlock and a LoginWindow,
    /// so it can't be built without WPF. The product commands all name MessageBox; only the row
    /// selection that fills their form runs without it.
    /// </summary>
    public class ProductTests
    {
        [Fact]
        public void UnitsAreAddedRenamedAndDeleted()
        {
            FakeContext data = FakeContext.Install();
            AddUnitViewModels vm = new AddUnitViewModels();
            vm.WindowLoaded.Execute(null);

            vm.Unit_Name = "Chai";
            vm.Add_Unit_Command.Execute(null);
            Unit_Product unit = Assert.Single(data.Unit_Product);
            // Assert.Same requires the listed unit to be the very object stored in the context.
            Assert.Same(unit, Assert.Single(vm.List_Unit));

            vm.Selected_Item = unit;
            vm.Unit_Name = "Lon";
            Assert.True(vm.Edit_Unit_Command.CanExecute(null));
            vm.Edit_Unit_Command.Execute(null);
            Assert.Equal("Lon", data.Unit_Product.Single().Unit_Name);

            // The unit is selected again before Delete, which must then empty both the context and
            // List_Unit.
            vm.Selected_Item = unit;
            vm.Delete_Unit_Command.Execute(null);
            Assert.Empty(data.Unit_Product);
            Assert.Empty(vm.List_Unit);
        }

        [Fact]
        public void AUnitNameAlreadyStoredCanNotBeAddedAgain()
        {
            FakeContext data = FakeContext.Install();
            data.Unit_Product.Add(new Unit_Product { Unit_Name = "Chai" });
            AddUnitViewModels vm = new AddUnitViewModels();

            vm.Unit_Name = "Chai";
            // No WindowLoaded runs here; the stored Chai alone is enough to keep Add disabled.
            Assert.False(vm.Add_Unit_Command.CanExecute(null));
        }

        [Fact]
        public void SuppliersAreAddedEditedAndDeleted()
        {
            FakeContext data = FakeContext.Install();
            AddSuplierViewModels vm = new AddSuplierViewModels();
            vm.WindowLoaded.Execute(null);

            vm.Supplier_Name = "Bia Sài Gòn";
            vm.Supplier_Phone = "0901";
            vm.Supplier_Note = "giao thứ hai";
            // The supplier page reuses the unit page's command names. The note lands in
            // Suppiler_Note, and a new supplier is stored with Active 1.
            vm.Add_Unit_Command.Execute(null);
            Supplier supplier = Assert.Single(data.Suppliers);
            Assert.Equal("giao thứ hai", supplier.Suppiler_Note);
            Assert.Equal((byte?)1, supplier.Active);

            vm.Selected_Item = supplier;
            vm.Supplier_Phone = "0902";
            vm.Edit_Unit_Command.Execute(null);
            Assert.Equal("0902", data.Suppliers.Single().Supplier_Phone);
            Assert.Equal("Bia Sài Gòn", data.Suppliers.Single().Supplier_Name);

            // Delete follows the edit with no new selection and must empty both the context and
            // List_Supplier.
            vm.Delete_Unit_Command.Execute(null);
            Assert.Empty(data.Suppliers);
            Assert.Empty(vm.List_Supplier);
        }

        /// <summary>
        /// A context on which every SaveChanges throws DbUpdateException.
        /// </summary>
        private class RefusingContext : FakeContext
        {
            public override int SaveChanges() { throw new System.Data.Entity.Infrastructure.DbUpdateException(); }
        }

        /// <summary>
        /// A removal the database refuses ends nothing and leaves the supplier in the context.
        /// </summary>
        [Fact]
        public void ARefusedSupplierDeleteKeepsTheSupplier()
        {
            // The refusing context is set on DataProvider.Ins.Data before the view model is built
            // and loaded, so both read it.
            FakeContext data = new RefusingContext();
            DataProvider.Ins.Data = data;
            Supplier supplier = new Supplier { Id = 1, Supplier_Name = "A", Supplier_Phone = "0901" };
            data.Suppliers.Add(supplier);
            AddSuplierViewModels vm = new AddSuplierViewModels();
            vm.WindowLoaded.Execute(null);

            vm.Selected_Item = supplier;
            // For this to pass, the exception must not leave Execute, and the supplier must remain
            // both in the set and in List_Supplier.
            vm.Delete_Unit_Command.Execute(null);
            Assert.Same(supplier, Assert.Single(data.Suppliers));
            Assert.Single(vm.List_Supplier);
        }

        [Fact]
        public void ASupplierPhoneAlreadyStoredCanNotBeAddedAgain()
        {
            FakeContext data = FakeContext.Install();
            data.Suppliers.Add(new Supplier { Supplier_Name = "A", Supplier_Phone = "0901" });
            AddSuplierViewModels vm = new AddSuplierViewModels();

            vm.Supplier_Name = "B";
            vm.Supplier_Phone = "0901";
            // Another supplier's stored phone 0901 disables Add whatever the name.
            Assert.False(vm.Add_Unit_Command.CanExecute(null));
        }

        /// <summary>
        /// The row shows the picture's display string; the form must take the stored path (and the
        /// stored category and active flag), since Edit writes the form back to the product.
        /// </summary>
        [Fact]
        public void SelectingAProductFillsTheFormWithWhatIsStored()
        {
            FakeContext data = FakeContext.Install();
            data.Unit_Product.Add(new Unit_Product { Id = 1, Unit_Name = "Chai" });
            data.Menu_Categorys.Add(new Menu_Categorys { Id = 1, Vn_Category_Name = "Bia" });
            // DbSet.Add returns the added entity, so drinks is the exact object that List_Category
            // is then built from.
            Menu_Categorys drinks = data.Menu_Categorys.Add(new Menu_Categorys { Id = 2, Vn_Category_Name = "Nước" });
            data.Product_Categorys.Add(new Product_Categorys { Id = 7, Product_Image = @"C:\Billiards\Images\coca.jpg1700000000", Category_Id = 2, Active = 0 });
            AddProductViewModels vm = new AddProductViewModels();
            // List_Category is filled by hand because WindowLoaded is not run.
            vm.List_Category = new ObservableCollection<Menu_Categorys>(data.Menu_Categorys);

            // The row carries the picture as a file URI, the unit only as a name, and no category
            // or active flag. The form must take the stored path, category and flag from product
            // 7, and find the Unit_Product named Chai.
            vm.Selected_Item = new Cus_Product_Category { Id = 7, Vn_Product_Name = "Coca", Price_Input = 8000, Price_Ouput = 15000, Quantity = 24, Unit_Product = "Chai", Product_Image = "file:///C:/Billiards/Images/coca.jpg1700000000" };

            Assert.Equal(@"C:\Billiards\Images\coca.jpg1700000000", vm.Product_Image);
            Assert.Same(drinks, vm.Selected_Category_Item);
            Assert.False(vm.Active);
            Assert.Equal(15000, vm.Price_Output);
            Assert.Equal("Chai", vm.Selected_Unit_Item.Unit_Name);
        }

        [Fact]
        public void MenuCategoriesAreAddedEditedAndDeleted()
        {
            FakeContext data = FakeContext.Install();
            AddProductCategoryViewModels vm = new AddProductCategoryViewModels();
            vm.WindowLoaded.Execute(null);

            // With no Vietnamese name, Add is disabled.
            Assert.False(vm.Add_Category_Command.CanExecute(null));
            vm.Vn_Category_Name = "Đồ uống";
            vm.Actived = false;
            vm.Add_Category_Command.Execute(null);
            Menu_Categorys drinks = Assert.Single(data.Menu_Categorys);
            // Actived false is stored as 0, and the form is cleared after the add.
            Assert.Equal(0, drinks.Actived);
            Assert.Null(vm.Vn_Category_Name);

            vm.Kr_Category_Name = "맥주";
            vm.Parent_Id = drinks.Id;
            vm.Image = @"Images\beer.png";
            vm.Add_Category_Command.Execute(null);
            Menu_Categorys beer = data.Menu_Categorys.Single(c => c.Id != drinks.Id);
            Assert.Equal(drinks.Id, beer.Parent_Id);
            // Actived is not set again, yet the second category is stored with 1, so clearing the
            // form after the first add also resets the flag; Parent_Id places beer under drinks.
            Assert.Equal(1, beer.Actived);
            Assert.Equal(2, vm.List_Category.Count);

            // Selecting the row fills the form, including the image path.
            vm.Selected_Item = beer;
            Assert.Equal(@"Images\beer.png", vm.Image);
            vm.Vn_Category_Name = "Bia";
            vm.Edit_Category_Command.Execute(null);
            // The Korean name and Parent_Id, filled in by the selection, are written back
            // unchanged alongside the new Vietnamese name.
            Assert.Equal("Bia", beer.Vn_Category_Name);
            Assert.Equal("맥주", beer.Kr_Category_Name);
            Assert.Equal(drinks.Id, beer.Parent_Id);

            vm.Selected_Item = vm.List_Category.Single(c => c.Id == drinks.Id);
            // Deleting the parent category drinks leaves its child beer in both the context and
            // the list.
            vm.Delete_Category_Command.Execute(null);
            Assert.Same(beer, Assert.Single(data.Menu_Categorys));
            Assert.Same(beer, Assert.Single(vm.List_Category));
        }
    }
}
