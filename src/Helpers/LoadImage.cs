using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Billiards_Manage_Software
{
    public static class LoadImage
    {
        /// <summary>
        /// Loads the picture at the path into memory, so the file stays free to be replaced.
        /// Returns null when the path is empty or the file can't be read.
        /// </summary>
        public static BitmapImage LoadImageSource(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(Path.GetFullPath(path));
                image.EndInit();
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
