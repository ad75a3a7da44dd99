namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// View model of Pop_Up, the window the home page opens for one table.
    /// </summary>
    class Pop_Up_ViewModels : BaseViewModels
    {
        public int Id_Table { get; set; }

        public Pop_Up_ViewModels(int Id_Table)
        {
            this.Id_Table = Id_Table;
        }
    }
}
