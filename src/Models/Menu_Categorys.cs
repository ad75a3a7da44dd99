/*
 * Holds one menu category with two name fields and a nullable Parent_Id, whose setters call the
 * inherited OnPropertyChanged; Id, Image and Actived are auto properties without that call.
 */
using Billiards_Manage_Software.ViewModels;

namespace Billiards_Manage_Software.Models
{
    public class Menu_Categorys : BaseViewModels
    {
        private string _Vn_Category_Name;
        private string _Kr_Category_Name;
        private int? _Parent_Id;
        public int Id { get; set; }
        public string Vn_Category_Name
        {
            get => _Vn_Category_Name;
            set
            {
                _Vn_Category_Name = value;
                OnPropertyChanged(nameof(Vn_Category_Name));
            }
        }
        public string Kr_Category_Name
        {
            get => _Kr_Category_Name;
            set
            {
                _Kr_Category_Name = value;
                OnPropertyChanged(nameof(Kr_Category_Name));
            }
        }
        /// <summary>
        /// Nullable, so a category may have no Parent_Id; nothing here checks its value.
        /// </summary>
        public int? Parent_Id
        {
            get => _Parent_Id;
            set
            {
                _Parent_Id = value;
                OnPropertyChanged(nameof(Parent_Id));
            }
        }
        public string Image { get; set; }
        /// <summary>
        /// An int?, not a bool, so any int or null may be stored.
        /// </summary>
        public int? Actived { get; set; }
    }
}
