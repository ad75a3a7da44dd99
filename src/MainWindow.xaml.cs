/*
 * Starts the main window only when the process holds administrator rights; otherwise it relaunches
 * itself elevated and ends the current instance. Once elevated, it builds the window and asks
 * Windows to keep the system and display awake. It then shows a first-login dialog if no server
 * account exists yet, and hands the window to the main view model with the home page as its view.
 * A static helper supplies a network-corrected clock for a fixed time zone, falling back to the
 * local clock on any error.
 */
using Billiards_Manage_Software.Models;
using GuerrillaNtp;
using System;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Media;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public DispatcherTimer Timer_Server_Counter;
        /// <summary>
        /// Static, so it counts every construction that gets past the elevation check, across all
        /// windows created in the process.
        /// </summary>
        static int CheckLoad = 0;
        /// <summary>
        /// Kiểm tra xem có Quyền Admin hay không.
        /// </summary>
        public static bool IsAdministrator()
        {
            return (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
        }
        /// <summary>
        /// Returns NTP-corrected time in the "SE Asia Standard Time" zone plus five seconds. Any
        /// failure, such as the DNS lookup, the network or an unknown zone id, yields the local
        /// DateTime.Now instead.
        /// </summary>
        public static DateTime GetNetworkTime()
        {
            try
            {
                // Only the first address the pool name resolves to is queried.
                var client = new NtpClient(Dns.GetHostAddresses("pool.ntp.org")[0]);
                TimeSpan correctionOffset = client.GetCorrectionOffset();
                var UTC_NOW = DateTime.UtcNow + correctionOffset;

                TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById("SE Asia Standard Time");
                DateTime dt = TimeZoneInfo.ConvertTimeFromUtc(UTC_NOW, tzi);
                dt = dt.AddSeconds(5);
                return dt;
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }
        public MainWindow()
        {
            #region CheckAd
            if (!IsAdministrator())
            {
                // Restart program and run as admin
                var exeName = Process.GetCurrentProcess().MainModule.FileName;
                ProcessStartInfo startInfo = new ProcessStartInfo(exeName);
                startInfo.Verb = "runas";
                // A verb is only honoured through the shell; without it the copy starts unelevated
                // and restarts itself again.
                startInfo.UseShellExecute = true;
                startInfo.Arguments = "restart";
                // Declining the elevation prompt throws; this instance then ends all the same.
                try
                {
                    Process.Start(startInfo);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
                // Returning here skips InitializeComponent and the data check, so the unelevated
                // instance never shows a window.
                Application.Current.Shutdown();
                return;
            }
            #endregion
            InitializeComponent();
            // With ES_CONTINUOUS the request stays in force until the thread changes it, keeping
            // the system from sleeping and the screen from turning off while the app runs.
            NativeMethods.SetThreadExecutionState(EXECUTION_STATE.ES_CONTINUOUS | EXECUTION_STATE.ES_SYSTEM_REQUIRED | EXECUTION_STATE.ES_DISPLAY_REQUIRED);
            try
            {
                CheckLoad++;
                // SingleOrDefault throws if more than one account exists, and the empty catch then
                // skips the dialog silently. ShowDialog blocks until the first-login window
                // closes, so the main view is set afterwards.
                if (DataProvider.Ins.Data.Server_Accounts.SingleOrDefault() == null)
                {
                    First_Login login = new First_Login();
                    login.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
            this.DataContext = new ViewModels.MainViewModels() { Current_View = new UserControlBilliards.HomePageUC() };
        }
    }
}
