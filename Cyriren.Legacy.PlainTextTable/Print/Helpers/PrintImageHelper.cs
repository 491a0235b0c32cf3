using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Cyriren.Legacy.PlainTextTable.Print.Print;

namespace Cyriren.Legacy.PlainTextTable.Print.Helpers
{
    public static class PrintImageHelper
    {
        // Writes the item's image as a bitmap file in the temporary folder for drivers that print from a file;
        // null when the item has no image.
        public static string SaveTemporaryBitmap(PrintItem item, int maxWidth, int maxHeight)
        {
            using (var bitmap = Fit(item, maxWidth, maxHeight))
            {
                if (bitmap == null)
                    return null;

                var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
                bitmap.Save(file, ImageFormat.Bmp);
                return file;
            }
        }

        public static void DeleteTemporaryBitmap(string file)
        {
            if (file != null && File.Exists(file))
                File.Delete(file);
        }

        // The item's image as bitmap bytes no wider than the printable width; null when the item has no image.
        public static byte[] ToBitmapBytes(this PrintItem item, int printableWidth)
        {
            using (var bitmap = Fit(item, printableWidth, int.MaxValue))
            {
                if (bitmap == null)
                    return null;

                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Bmp);
                    return stream.ToArray();
                }
            }
        }

        // The image drawn on white (transparent parts print blank), reduced to fit the box keeping its proportions.
        private static Bitmap Fit(PrintItem item, int maxWidth, int maxHeight)
        {
            if (item?.Image == null || item.Image.Length == 0)
                return null;

            using (var stream = new MemoryStream(item.Image))
            using (var image = Image.FromStream(stream))
            {
                var scale = Math.Min(1d, Math.Min((double)maxWidth / image.Width, (double)maxHeight / image.Height));
                var bitmap = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graphics.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                }

                return bitmap;
            }
        }
    }
}
