/*
 * Loads the staff page and checks its check-out history. WindowLoaded lists every stored
 * CheckOut_Historys row in stored order, numbered by Stt from 1, with each record kept on its row,
 * so a negative Lost_Money reaches the list unchanged.
 */
using System.Linq;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    public class EmployerTests
    {
        [Fact]
        public void CheckOutHistoryListsEveryShiftNumbered()
        {
            FakeContext data = FakeContext.Install();
            data.CheckOut_Historys.Add(new CheckOut_Historys { Id = 1, Staff_Name = "An", Staff_Current_Money = 100 });
            data.CheckOut_Historys.Add(new CheckOut_Historys { Id = 2, Staff_Name = "Bình", Lost_Money = -20 });
            EmployerViewModels vm = new EmployerViewModels();
            vm.WindowLoaded.Execute(null);
            Assert.Equal(new[] { "1 An", "2 Bình" }, vm.List_Checkout_Historys.Select(c => c.Stt + " " + c.CheckOut.Staff_Name));
            Assert.Equal(-20, vm.List_Checkout_Historys[1].CheckOut.Lost_Money);
        }
    }
}
