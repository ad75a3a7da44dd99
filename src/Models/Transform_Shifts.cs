namespace Billiards_Manage_Software.Models
{
    using ViewModels;

    /// <summary>
    /// A shift hand-over; the code reads no column of it.
    /// </summary>
    public class Transform_Shifts : BaseViewModels
    {
        public int Id { get; set; }
    }
}
