namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// A zone of the club; the code reads no column of it.
    /// </summary>
    public class Zone : BaseViewModels
    {
        public int Id { get; set; }
    }
}
