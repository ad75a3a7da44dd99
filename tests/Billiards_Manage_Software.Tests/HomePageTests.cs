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
        /// Each minute costs the table's price as changed by the first of its type's bands that
        /// holds the time; a band across midnight, listed first, changes only the minutes in it.
        /// </summary>
        [Fact]
        public void MinutePriceTakesTheBandThatHoldsTheTime()
        {
            FakeContext data = FakeContext.Install();
            data.Table_Detail_Prices.Add(new Table_Detail_Prices { Id_Table = 3, Start_Time = DateTime.Today.AddHours(23), End_Time = DateTime.Today.AddHours(8), Price = -10 });
            data.Table_Detail_Prices.Add(new Table_Detail_Prices { Id_Table = 3, Start_Time = DateTime.Today.AddHours(8), End_Time = DateTime.Today.AddHours(17), Price = 0 });
            data.Table_Detail_Prices.Add(new Table_Detail_Prices { Id_Table = 3, Start_Time = DateTime.Today.AddHours(17), End_Time = DateTime.Today.AddHours(23), Price = 20 });
            Table table = new Table { Id = 1, Id_Table_Type = 3, Table_Price = 1000 };

            Assert.Equal(1200, HomePageViewModels.Minute_Price(table, new TimeSpan(20, 0, 0)));
            Assert.Equal(900, HomePageViewModels.Minute_Price(table, new TimeSpan(1, 0, 0)));
        }

        /// <summary>
        /// A game restored at load (WindowLoaded) goes on by one minute per tick at this minute's
        /// band price: Price_Game is its running total, and the tile shows time and money.
        /// </summary>
        [Fact]
        public void RestoredGameCountsOneMinuteAtThisMinutesBandPricePerTick()
        {
            FakeContext data = FakeContext.Install();
            data.Tables.Add(new Table { Id = 2, Id_Table_Type = 4, Table_Price = 500 });
            data.Table_Detail_Prices.Add(new Table_Detail_Prices { Id_Table = 4, Start_Time = DateTime.Now.AddHours(-1), End_Time = DateTime.Now.AddHours(1), Price = 20 });
            HomePageViewModels vm = Home_Page();
            Cus_Table_Home tile = new Cus_Table_Home { Id = 2 };
            vm.List_Table_Item = new ObservableCollection<Cus_Table_Home> { tile };
            Game_Orders order = new Game_Orders { Id_Table = 2, Count_Minutes = 59, Price_Game = 29500 };

            HomePageViewModels.Class_Timer timer = new HomePageViewModels.Class_Timer(vm, order) { Counter = 59 };
            timer.UpdateTime(null, EventArgs.Empty);

            Assert.Equal(60, order.Count_Minutes);
            Assert.Equal(30100, order.Price_Game);
            Assert.Equal("01:00", tile.Table_Timer);
            Assert.Equal(30100, tile.Table_Game_Money);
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
