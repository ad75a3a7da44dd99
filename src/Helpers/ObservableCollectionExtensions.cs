using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Billiards_Manage_Software.Helpers
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Runs the query and puts its rows into a new collection.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> source)
        {
            return new ObservableCollection<T>(source);
        }
    }
}
