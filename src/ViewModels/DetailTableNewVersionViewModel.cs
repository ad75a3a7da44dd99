namespace Billiards_Manage_Software.ViewModels
{
    /// <summary>
    /// View model of DetailTableNewVersion, the detail window of a table's orders.
    /// </summary>
    class DetailTableNewVersionViewModel : BaseViewModels
    {
        public System.Windows.Input.ICommand WindowLoaded { get; set; }
    }
}
