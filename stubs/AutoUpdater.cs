// Stand-in for the NuGet package Autoupdater.NET.Official, which is not served here: only the
// members that the program calls. Start reads the update XML at the address (<item><version>)
// and compares that version with the running program's. Downloading and running an installer
// is left out: when the XML names a newer version, ApplicationExitEvent is raised, on the
// caller's thread, as a forced update does before the installer runs. Nothing happens when the
// address can't be reached or the XML can't be read.
using System;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public enum Mode
    {
        Forced
    }
    public static class AutoUpdater
    {
        public delegate void ApplicationExitEventHandler();
        public static event ApplicationExitEventHandler ApplicationExitEvent;
        public static bool RunUpdateAsAdmin { get; set; }
        public static bool Mandatory { get; set; }
        public static Mode UpdateMode { get; set; }

        public static void Start(string appCast)
        {
            SynchronizationContext caller = SynchronizationContext.Current;
            Version installed = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            Task.Run(async () =>
            {
                try
                {
                    using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                    {
                        string xml = await client.GetStringAsync(appCast);
                        if (IsNewer(xml, installed))
                        {
                            if (caller != null)
                                caller.Post(_ => ApplicationExitEvent?.Invoke(), null);
                            else
                                ApplicationExitEvent?.Invoke();
                        }
                    }
                }
                catch (Exception)
                {
                }
            });
        }
        /// <summary>
        /// True when the version in the update XML is above the installed one.
        /// </summary>
        private static bool IsNewer(string xml, Version installed)
        {
            string version = XDocument.Parse(xml).Root?.Element("version")?.Value;
            return version != null && new Version(version.Trim()) > installed;
        }
    }
}
