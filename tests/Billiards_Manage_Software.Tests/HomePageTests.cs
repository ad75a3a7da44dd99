using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.CompilerServices;
using Billiards_Manage_Software.Models;
using Billiards_Manage_Software.ViewModels;
using Xunit;

namespace Billiards_Manage_Software.Tests
{
    /// <summary>
    /// The home page's constructor and most of its methods name WPF types, so the view model is
    /// taken without its constructor and only the WPF-free parts run here.
    /// </summary>
    public class HomePageTests
    {
        private static HomePageViewModels Home_Page()
        {
            HomePageViewModels vm = (HomePageViewModels)RuntimeHelpers.GetUninitializedObject(typeof(HomePageViewModels));
            vm.serial = new SerialPort();
            vm.serial_timmer = new SerialPort();
            return vm;
        }

        /// <summary>
        /// A game restored at load (WindowLoaded) goes on by one minute per tick at the table's
        /// per-minute price: Price_Game is its running total, and the tile shows time and money.
        /// </summary>
        [Fact]
        public void RestoredGameCountsOneMinuteAtTheTablePricePerTick()
        {
            FakeContext data = FakeContext.Install();
            data.Tables.Add(new Table { Id = 2, Table_Price = 500 });
            HomePageViewModels vm = Home_Page();
            Cus_Table_Home tile = new Cus_Table_Home { Id = 2 };
            vm.List_Table_Item = new ObservableCollection<Cus_Table_Home> { tile };
            Game_Orders order = new Game_Orders { Id_Table = 2, Count_Minutes = 59, Price_Game = 29500 };

            HomePageViewModels.Class_Timer timer = new HomePageViewModels.Class_Timer(vm, order) { Counter = 59 };
            timer.UpdateTime(null, EventArgs.Empty);

            Assert.Equal(60, order.Count_Minutes);
            Assert.Equal(30000, order.Price_Game);
            Assert.Equal("01:00", tile.Table_Timer);
            Assert.Equal(30000, tile.Table_Game_Money);
            Assert.Equal(1, data.Saves);
        }

        /// <summary>
        /// The relay port and the clock port each take their own entry of the stored setting
        /// ("COMx-1;COMy-2", as the COM settings window writes it).
        /// </summary>
        [Fact]
        public void EachSerialPortTakesItsOwnEntryOfTheStoredSetting()
        {
            FakeContext.Install().Setting_Coms.Add(new Setting_Coms { Setting_Com = "COM12-2;COM1-1" });
            HomePageViewModels vm = Home_Page();

            typeof(HomePageViewModels).GetMethod("ConnectRS232", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null);
            typeof(HomePageViewModels).GetMethod("ConnectRS232_Timer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vm, null);

            Assert.Equal("COM1", vm.serial.PortName);
            Assert.Equal("COM12", vm.serial_timmer.PortName);
        }
    }
}
