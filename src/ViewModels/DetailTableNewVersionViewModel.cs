namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// View model of DetailTableNewVersion, the detail window of a table's orders.
    /// </summary>
    class DetailTableNewVersionViewModel : BaseViewModels
    {
        // Set by the opener: the table shown, and the home page whose tiles and serial ports it uses.
        public int Id_Table;
        public HomePageViewModels Home_Page;
        public System.Windows.Input.ICommand WindowLoaded { get; set; }
    }
}
