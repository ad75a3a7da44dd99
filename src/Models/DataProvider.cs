/*
 * Lazily creates one shared DataProvider whose Data property holds a BilliardsCEEntities context,
 * and appends a timestamped entry to log.txt in the current directory when creating that context
 * throws.
 */
using System;
using System.IO;

namespace Billiards_Manage_Software.Models
{
    class DataProvider
    {
        private static DataProvider _ins;
        public static DataProvider Ins
        {
            get
            {
                // Assigning null to Ins makes the next read build a new instance.
                if (_ins == null)
                {
                    _ins = new DataProvider();
                }
                return _ins;
            }
            set { _ins = value; }
        }
        public BilliardsCEEntities Data { get; set; }
        private DataProvider()
        {
            try
            {
                Data = new BilliardsCEEntities();
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so Data stays null while callers still
                // receive an instance.
                string path = Environment.CurrentDirectory + @"\log.txt";
                using (StreamWriter writer = File.AppendText(path))
                {
                    Log(ex.ToString(), writer);
                }
            }
            
        }
        /// <summary>
        /// Writes one entry: a header with the local long time and long date, the message, then a
        /// dashed separator; the caller owns and disposes the writer.
        /// </summary>
        public static void Log(string logMessage, TextWriter w)
        {
            w.Write("\r\nLog Entry : ");
            w.WriteLine($"{DateTime.Now.ToLongTimeString()} {DateTime.Now.ToLongDateString()}");
            w.WriteLine("  :");
            w.WriteLine($"  :{logMessage}");
            w.WriteLine("-------------------------------");
        }
    }
}
