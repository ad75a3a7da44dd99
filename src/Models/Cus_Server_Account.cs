namespace Billiards_Manage_Software.Models
{
    /// <summary>
    /// Class dùng để chứa data khi lấy thông tin account từ Client
    /// </summary>
    internal class Cus_Server_Account
    {
        //Data lưu trên Client
        public int status { get; set; }
        /// <summary>
        /// These lowercase names match the keys of the account data being read. Renaming a property
        /// breaks the mapping.
        /// </summary>
        public string error_msg { get; set; }
        public int account_active { get; set; }
        /// <summary>
        /// Registration dates and server time are kept as raw strings, not parsed here.
        /// </summary>
        public string reg_start { get; set; }
        public string reg_end { get; set; }
        public string device_id { get; set; }

        public string time_server { get; set; }
    }
}
