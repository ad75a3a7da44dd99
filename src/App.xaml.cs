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
            base.OnStartup(e);
            SetLanguageDictionary();
        }
        /// <summary>
        /// Loads the string dictionary of the thread culture (ko-KR, else vi-VN) in place of the
        /// one loaded before, so every DynamicResource label follows the language.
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
                    dict.Source = new Uri("pack://application:,,,/Resources/StringResources.vi-VN.xaml");
                    break;
            }
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(dict);
        }
    }
}
