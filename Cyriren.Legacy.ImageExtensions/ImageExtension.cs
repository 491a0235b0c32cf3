/*
 * Turns a resource image (System.Drawing) into a frozen WPF BitmapImage, so the screens can show the
 * pictures kept in the resource files (the terminal models).
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Cyriren.Legacy.ImageExtensions
{
    public static class ImageExtension
    {
        public static BitmapImage ToBitmapImage(this Image image)
        {
            if (image == null)
                return null;

            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                stream.Position = 0;

                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = stream;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                return bitmapImage;
            }
        }
    }
}
