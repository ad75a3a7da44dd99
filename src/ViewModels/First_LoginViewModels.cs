using System;
using System.Configuration;
using System.Net.Http;
using System.Windows;
using Billiards_Manage_Software.Models;
using Newtonsoft.Json;

namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// First run: registers this installation (Device_Id) with the licence server at the address of
    /// the Licence_Server setting. A Server_Accounts row is stored only when the server accepts.
    /// </summary>
    class First_LoginViewModels : BaseViewModels
    {
        string _Device_Id;
        string _Server_Message;

        public string Device_Id
        {
            get { return _Device_Id; }
            set { _Device_Id = value; OnPropertyChanged("Device_Id"); }
        }
        public string Server_Message
        {
            get { return _Server_Message; }
            set { _Server_Message = value; OnPropertyChanged("Server_Message"); }
        }

        public System.Windows.Input.ICommand Register_Command { get; set; }

        public First_LoginViewModels()
        {
            Device_Id = Environment.MachineName;
            Register_Command = new RelayCommand<object>((p) =>
            {
                if (p == null) return false;
                return true;
            }, (p) =>
            {
                if (Register())
                {
                    (p as Window).DialogResult = true;
                }
            });
        }
        /// <summary>
        /// Sends Device_Id and reads the answer into Cus_Server_Account; status 1 means accepted.
        /// Server_Message shows the server's message, or why it could not be reached.
        /// </summary>
        public bool Register()
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    string answer = client.GetStringAsync(ConfigurationManager.AppSettings["Licence_Server"] + "?device_id=" + Uri.EscapeDataString(Device_Id)).Result;
                    Cus_Server_Account account = JsonConvert.DeserializeObject<Cus_Server_Account>(answer);
                    Server_Message = account.error_msg;
                    if (account.status != 1) return false;
                    DataProvider.Ins.Data.Server_Accounts.Add(new Server_Accounts()
                    {
                        Account_Active = account.account_active,
                        Reg_Start = account.reg_start,
                        Reg_End = account.reg_end,
                        Device_Id = account.device_id
                    });
                    DataProvider.Ins.Data.SaveChanges();
                    return true;
                }
            }
            catch (Exception exception)
            {
                Server_Message = exception.GetBaseException().Message;
                return false;
            }
        }
    }
}
