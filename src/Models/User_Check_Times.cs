namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// A staff time record; the code reads no column of it.
    /// </summary>
    public class User_Check_Times : BaseViewModels
    {
        public int Id { get; set; }
    }
}
