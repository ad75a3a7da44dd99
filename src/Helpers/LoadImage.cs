using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Billiards_Manage_Software.Helpers
{
    public static class LoadImage
    {
        /// <summary>
        /// Loads the picture at the path into memory, so the file stays free to be replaced.
        /// Returns null only when the path is empty: callers turn a stored path into its display
        /// string with ToString(), so a file that is missing or can't be read gives an image that
        /// keeps its address and shows nothing.
        /// </summary>
        public static BitmapImage LoadImageSource(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;
            BitmapImage image = new BitmapImage();
            try
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                if (!File.Exists(path))
                    image.CreateOptions = BitmapCreateOptions.DelayCreation;
                image.UriSource = new Uri(Path.GetFullPath(path));
                image.EndInit();
            }
            catch (Exception)
            {
            }
            return image;
        }
    }
}
