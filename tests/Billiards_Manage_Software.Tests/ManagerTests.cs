/*
 * Exercises two manager child view models against a FakeContext: the CanExecute rule of the
 * catalogue's Add command, and the whole-day date filter of the staff log.
 */
using System;
using System.Linq;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels.ManagerChildViewModels;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    /// <summary>
    /// Staff accounts (PasswordBox commands) and the catalogue's and staff log's add, edit and
    /// delete bodies (rows holding a WPF Color) cannot run without WPF; these are the parts that can.
    /// </summary>
    public class ManagerTests
    {
        [Fact]
        public void CatalogueAddNeedsAPositivePriceAndANewName()
        {
            FakeContext data = FakeContext.Install();
            data.Error_Users.Add(new Error_Users { Id = 1, Error_Name = "Đi muộn", Error_Price = 50000, Type = 1 });
            TypeErrorBonusViewModels vm = new TypeErrorBonusViewModels();
            vm.Error_Name = "Làm vỡ cơ";
            vm.Selected_Type_Error_Bonus_Item = new Type_Error_Bonus { Id = 1, Type_Name = "Phạt" };
            // Name and type are set but no Error_Price is given yet, so Add stays disabled; a
            // price of 200000 then enables it.
            Assert.False(vm.Add_Error_Command.CanExecute(null));
            vm.Error_Price = 200000;
            Assert.True(vm.Add_Error_Command.CanExecute(null));
            // Đi muộn is already stored in Error_Users, so a name equal to it disables Add again
            // even with a price.
            vm.Error_Name = "Đi muộn";
            Assert.False(vm.Add_Error_Command.CanExecute(null));
        }

        [Fact]
        public void StaffLogFilterKeepsWholeDaysFromStartToEnd()
        {
            FakeContext data = FakeContext.Install();
            foreach (string day in new[] { "2024-05-01 23:59", "2024-05-02 00:00", "2024-05-03 23:59:30", "2024-05-04 00:00" })
                data.User_Check_Errors.Add(new User_Check_Errors { Error_Name = day, Created_Date = DateTime.Parse(day) });
            AddErrorBonusViewModels vm = new AddErrorBonusViewModels();
            // The times of day are 15:00 and 08:00, yet the expected rows run from May 2 00:00 to
            // May 3 23:59:30, while May 1 23:59 and May 4 00:00 stay out. The filter therefore
            // spans whole days.
            vm.Start_Filter_Error_Date = new DateTime(2024, 5, 2, 15, 0, 0);
            vm.End_Filter_Error_Date = new DateTime(2024, 5, 3, 8, 0, 0);
            vm.Filter_Error_Command.Execute(null);
            Assert.Equal(new[] { "2024-05-02 00:00", "2024-05-03 23:59:30" }, vm.List_Users_Check_Errors.Select(c => c.Error_Name));
        }
    }
}
