using System;
using System.Threading;
using System.Windows;

namespace Billiards_Manage_Software
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // The log and Images\ live beside the program, however it was started.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            base.OnStartup(e);
            SetLanguageDictionary();
        }
        /// <summary>
        /// Loads the string dictionary of the thread culture (ko-KR, else vi-VN, which then becomes
        /// the culture) in place of the one loaded before, so every DynamicResource label follows
        /// the language.
        /// </summary>
        public static void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            switch (Thread.CurrentThread.CurrentCulture.ToString())
            {
                case "ko-KR":
                    dict.Source = new Uri("pack://application:,,,/Resources/StringResources.ko-KR.xaml");
                    break;
                default:
                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("vi-VN");
                    dict.Source = new Uri("pack://application:,,,/Resources/StringResources.vi-VN.xaml");
                    break;
            }
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(dict);
        }
    }
}
