/*
 * Drives the settings view models through their commands and CanExecute checks, then reads back
 * both the rows in an in-memory context and the lists the view models show. Each test first calls
 * FakeContext.Install, so the context the assertions inspect is the one behind
 * DataProvider.Ins.Data when the view model is built and its commands run. Most tests fill lists
 * with WindowLoaded, while the price-change and event tests set the view model's lists and fields
 * directly. Ids in the expected values come from the numbering FakeContext.SaveChanges gives new
 * rows.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels.SettingChildViewModels;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    public class SettingTests
    {
        [Fact]
        public void TableTypesAreAddedEditedAndDeleted()
        {
            // Installed before the view model is built, so the commands below write into this
            // context and the assertions can read it back.
            FakeContext data = FakeContext.Install();
            TypeTableViewModels vm = new TypeTableViewModels();
            vm.WindowLoaded.Execute(null);
            vm.Vn_Table_Name = "Bàn lỗ";
            vm.Kr_Table_Name = "포켓볼";
            vm.Add_Table_Type_Command.Execute(null);
            TableType type = data.TableTypes.Single();
            // Id 1 shows the add reached SaveChanges, which numbers the first row with Id 0 as the
            // highest Id (0 when empty) plus one.
            Assert.Equal(1, type.Id);

            // Only the Vietnamese name changes here, so the next two asserts show the edit writes
            // the new name and keeps the Korean one on the same entity instance.
            vm.Selected_Table_Type_Item = vm.List_Table_Type.Single();
            vm.Vn_Table_Name = "Bàn Pool";
            vm.Edit_Table_Type_Command.Execute(null);
            Assert.Equal("Bàn Pool", type.Vn_Table_Name);
            Assert.Equal("포켓볼", type.Kr_Table_Name);

            // Selecting the context's own entity and deleting must empty both the stored set and
            // the view model's list.
            vm.Selected_Table_Type_Item = type;
            vm.Delete_Table_Type_Command.Execute(null);
            Assert.Empty(data.TableTypes);
            Assert.Empty(vm.List_Table_Type);
        }

        /// <summary>
        /// Seeds four types saved in this order, so they get Ids 1 to 4 (Lớn, Thường, Pool,
        /// Snooker), and four discount types with Ids 1 to 4 named k1 to k4; the band runs 18:00 to
        /// 22:00.
        /// </summary>
        private static AddUpDownViewModels UpDown(FakeContext data)
        {
            foreach (string name in new[] { "Lớn", "Thường", "Pool", "Snooker" })
                data.TableTypes.Add(new TableType { Vn_Table_Name = name });
            // Without this save the seeded types would keep Id 0, and the expected "2:" and "4:"
            // keys in the tests rely on Ids 1 to 4.
            data.SaveChanges();
            return new AddUpDownViewModels
            {
                List_Table_Type = new ObservableCollection<TableType>(data.TableTypes),
                List_Discount_Type = new ObservableCollection<Event_Discount_Types>(Enumerable.Range(1, 4).Select(i => new Event_Discount_Types { Id = i, Name_Type = "k" + i })),
                List_Up_Down_Price = new ObservableCollection<Cus_TableType>(),
                Start_Time = new DateTime(2024, 1, 1, 18, 0, 0),
                End_Time = new DateTime(2024, 1, 1, 22, 0, 0)
            };
        }

        /// <summary>
        /// A price change for the checked types becomes one time-band row per type, with Price
        /// signed and sized as the home page reads it.
        /// </summary>
        [Fact]
        public void UpDownWritesOneTimeBandPricePerCheckedType()
        {
            FakeContext data = FakeContext.Install();
            // Traced: the first command checks Thready types 2 and 4 with discount Id 2 and price
            // 5000, stored as -5000 on both; the second leaves only type 4 with discount Id 3 and
            // price 20, stored as 20.
            AddUpDownViewModels vm = UpDown(data);
            vm.Normal_Table = true;
            vm.Snooker_Table = true;
            vm.Selected_Discount_Type = vm.List_Discount_Type[1];
            vm.Price = 5000;
            vm.Add_Up_Down_Command.Execute(null);
            vm.Normal_Table = false;
            vm.Selected_Discount_Type = vm.List_Discount_Type[2];
            vm.Price = 20;
            vm.Add_Up_Down_Command.Execute(null);

            // Id_Table holds the table type's Id, and the order is the order the rows were
            // written.
            Assert.Equal(new[] { "2:-5000", "4:-5000", "4:20" }, data.Table_Detail_Prices.Select(c => c.Id_Table + ":" + c.Price));
            // Every row takes its hour from Start_Time, 18:00.
            Assert.All(data.Table_Detail_Prices, c => Assert.Equal(18, c.Start_Time.Hour));
            // The last shown row is the one from the second command, with texts from the type's
            // and discount's names.
            Cus_TableType row = vm.List_Up_Down_Price.Last();
            Assert.Equal(("Snooker", "k3", 20m), (row.Table_Type_Text, row.Discount_Type_Text, row.Price));

            // Deleting one shown row removes exactly one stored row, leaving 2 of 3.
            vm.Selected_Up_Down_Item = vm.List_Up_Down_Price[0];
            vm.Delete_Up_Down_Command.Execute(null);
            Assert.Equal(2, data.Table_Detail_Prices.Count());
        }

        /// <summary>
        /// A percent above 100 or money of 100 or less would be stored as the other kind.
        /// </summary>
        [Fact]
        public void UpDownRefusesSizesThatReadAsTheOtherKind()
        {
            AddUpDownViewModels vm = UpDown(FakeContext.Install());
            // The type and discount stay fixed within each pair of checks, so the change of Price
            // alone flips CanExecute.
            vm.Big_Table = true;
            vm.Selected_Discount_Type = vm.List_Discount_Type[0];
            vm.Price = 150;
            Assert.False(vm.Add_Up_Down_Command.CanExecute(null));
            vm.Selected_Discount_Type = vm.List_Discount_Type[3];
            // Boundary for discount Id 4: 100 is refused and 101 accepted.
            vm.Price = 100;
            Assert.False(vm.Add_Up_Down_Command.CanExecute(null));
            vm.Price = 101;
            Assert.True(vm.Add_Up_Down_Command.CanExecute(null));
        }

        [Fact]
        public void TableIsAddedAndEditedThroughItsRow()
        {
            FakeContext data = FakeContext.Install();
            // The saved type gets Id 1, which is the Id_Table_Type expected below.
            data.TableTypes.Add(new TableType { Vn_Table_Name = "Pool" });
            data.SaveChanges();
            AddTableViewModels vm = new AddTableViewModels();
            vm.WindowLoaded.Execute(null);
            vm.Vn_Table_Name = "Bàn 1";
            vm.Table_Price = 1000;
            vm.Active = true;
            vm.Selected_Table_Type_Item = vm.List_Table_Type.Single();
            vm.Add_Table_Command.Execute(null);
            Table table = data.Tables.Single();
            // Active set to true is stored as byte 1, and the list row shows the type's name
            // looked up from its Id.
            Assert.Equal((1, (byte?)1, "Pool"), (table.Id_Table_Type, table.Active, vm.List_Table.Single().Vn_Table_Type_Name));

            // Editing goes through the row from List_Table, yet the stored entity is what changes.
            vm.Selected_Table_Item = vm.List_Table.Single();
            vm.Table_Price = 1200;
            vm.Edit_Table_Command.Execute(null);
            Assert.Equal(1200, table.Table_Price);
        }

        /// <summary>
        /// A table whose type was deleted loads with no type, and Edit waits until one is chosen.
        /// </summary>
        [Fact]
        public void TableEditWaitsForATypeWhenItsTypeIsGone()
        {
            FakeContext data = FakeContext.Install();
            // No type with Id 9 exists and no types are seeded at all, so the loaded row has no
            // type to select.
            data.Tables.Add(new Table { Vn_Table_Name = "Bàn 1", Id_Table_Type = 9, Table_Price = 1000 });
            data.SaveChanges();
            AddTableViewModels vm = new AddTableViewModels();
            vm.WindowLoaded.Execute(null);
            vm.Selected_Table_Item = vm.List_Table.Single();
            Assert.False(vm.Edit_Table_Command.CanExecute(null));
        }

        /// <summary>
        /// The price of a fixed cost can be changed while its name stays.
        /// </summary>
        [Fact]
        public void FixedCostPriceIsEditedUnderItsOwnName()
        {
            FakeContext data = FakeContext.Install();
            AddFixedCostViewModels vm = new AddFixedCostViewModels();
            vm.WindowLoaded.Execute(null);
            vm.Reason_Name = "Điện";
            vm.Reason_Price = 100;
            vm.Add_Reason_Command.Execute(null);
            // Keeping the name of the selected row still lets Edit run, so a name only counts as
            // taken when it belongs to another row.
            vm.Selected_Reason_Item = vm.List_Reason.Single();
            vm.Reason_Price = 150;
            Assert.True(vm.Edit_Reason_Command.CanExecute(null));
            vm.Edit_Reason_Command.Execute(null);
            Assert.Equal(150, data.Fixed_Cost.Single().Reason_Price);

            // The same name is refused for Add once a row holds it.
            vm.Reason_Name = "Điện";
            Assert.False(vm.Add_Reason_Command.CanExecute(null));
        }

        [Fact]
        public void ClubInfoKeepsOpeningHoursAndPrinter()
        {
            FakeContext data = FakeContext.Install();
            // The row is added without SaveChanges, so WindowLoaded reads it straight from the
            // in-memory set.
            data.Club_Info.Add(new Club_Info { Club_Name = "CLB", Club_Logo = "0", Start_Time = new DateTime(1900, 1, 1, 9, 0, 0), End_Time = new DateTime(1900, 1, 1, 23, 0, 0) });
            AddFixedCostViewModels vm = new AddFixedCostViewModels();
            vm.WindowLoaded.Execute(null);
            Assert.Equal((9, "Khổ K80"), (vm.Start_Money_Time.Hour, vm.Selected_Printer_Item.Printer_Name));
            // Club_Logo holds the printer choice: "0" loads as Khổ K80, and choosing
            // List_Printer[1] stores "1".
            vm.Selected_Printer_Item = vm.List_Printer[1];
            vm.Club_Hotline = "0909";
            vm.Update_Club_Info_Command.Execute(null);
            Club_Info club = data.Club_Info.Single();
            // The update keeps the loaded opening hour, 9.
            Assert.Equal(("1", "0909", 9), (club.Club_Logo, club.Club_Hotline, club.Start_Time.Value.Hour));
        }

        /// <summary>
        /// The view's checkboxes write 1 for a granted module; the stored list and the reloaded
        /// flags follow the module numbers.
        /// </summary>
        [Fact]
        public void RoleStoresItsModulesAndLoadsThemBack()
        {
            FakeContext data = FakeContext.Install();
            AddRoleViewModels vm = new AddRoleViewModels();
            vm.WindowLoaded.Execute(null);
            vm.Role_Name = "Thu ngân";
            // Manager_Order maps to module 3 and Manager_Sale to module 6, giving "3,6,"; a new
            // role is stored with Active 0.
            vm.Manager_Order = 1;
            vm.Manager_Sale = 1;
            vm.Add_Role_Command.Execute(null);
            UserRole role = data.UserRoles.Single();
            Assert.Equal(("3,6,", (byte?)0), (role.Module_Access, role.Active));

            // The unsaved 7 is overwritten when the role is selected, and reloaded flags carry the
            // module number (3, 6) rather than the 1 the checkbox wrote.
            vm.Manager_User = 7;
            vm.Selected_Role_Item = role;
            Assert.Equal(("Thu ngân", 0, 3, 6, 0), (vm.Role_Name, vm.Manager_Product, vm.Manager_Order, vm.Manager_Sale, vm.Manager_User));
        }

        /// <summary>
        /// Saving one port keeps the other stored port and never drops the port just chosen.
        /// </summary>
        [Theory]
        [InlineData("COM3-1;COM4-2", 2, "COM6", "COM3-1;COM6-2")]
        [InlineData("COM3-1", 1, "COM5", "COM5-1")]
        [InlineData("COM4-2", 1, "COM5", "COM4-2;COM5-1")]
        public void ComPortJustChosenIsStored(string stored, int port, string chosen, string expected)
        {
            FakeContext data = FakeContext.Install();
            // Setting_Com stores each port as "COMx-n" with n the port number, joined by ';'.
            data.Setting_Coms.Add(new Setting_Coms { Setting_Com = stored });
            AddComViewModels vm = new AddComViewModels();
            vm.WindowLoaded.Execute(null);
            // Port 1 and port 2 each have their own property and command.
            if (port == 1)
            {
                vm.Current_Com = chosen;
                vm.Add_Com_Command.Execute(null);
            }
            else
            {
                vm.Current_Com_2 = chosen;
                vm.Add_Com_Command_2.Execute(null);
            }
            // Traced for the third case: stored "COM4-2" keeps port 2 first, and choosing COM5 for
            // port 1 appends "COM5-1".
            Assert.Equal(expected, data.Setting_Coms.Single().Setting_Com);
        }

        /// <summary>
        /// A new event gets its Create_Date, by which the list is ordered. The command saves,
        /// then clears the selection through a setter that names MessageBox, which cannot load
        /// where WPF is missing; what was saved is checked either way.
        /// </summary>
        [Fact]
        public void DiscountEventIsSavedWithItsCreateDate()
        {
            FakeContext data = FakeContext.Install();
            // Fields are set directly instead of through WindowLoaded, with the discount type
            // carrying only its Id.
            AddEventViewModels vm = new AddEventViewModels
            {
                List_Event_Discounts = new ObservableCollection<Event_Discounts>(),
                Selected_Event_Discount_Type = new Event_Discount_Types { Id = 2 },
                Event_Name = "Khai trương",
                Start_Date = new DateTime(2024, 5, 1),
                Start_Time = new DateTime(2024, 1, 1, 8, 0, 0),
                Discount_Game = 10000
            };
            // Whatever the command throws after saving is caught and discarded, so the saved row
            // is still checked.
            Record.Exception(() => vm.Add_Event_Discount_Command.Execute(null));
            Event_Discounts saved = data.Event_Discounts.Single();
            // Start_Date's day and Start_Time's hour combine into one stored start, and Event_Type
            // comes from the selected type's Id.
            Assert.Equal((2, new DateTime(2024, 5, 1, 8, 0, 0), 10000), (saved.Event_Type.Value, saved.Start_Date.Value, saved.Discount_Game.Value));
            // Create_Date is set at save time, so it falls within the last minute.
            Assert.True(saved.Create_Date > DateTime.Now.AddMinutes(-1));
        }
    }
}
