/*
 * Holds an Error_Users record with a text row number, a WPF Color and a byte Type.
 */
using System.Windows.Media;

namespace Billiards_Manage_Software.Models
{
    internal class Cus_Error_Bonus
    {
        public string Stt { get; set; }
        public Error_Users Error_User { get; set; }
        public Color Color { get; set; }
        public byte Type { get; set; }
    }
}
