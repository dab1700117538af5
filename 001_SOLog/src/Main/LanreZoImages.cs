/*
 * Loads the program's PNG icons by name into frozen bitmaps that can be used from any thread. The
 * async form does the loading on a pool thread and then hands the name and the image to a
 * callback.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LanreZo
{
    /// <summary>
    /// The program's icons by name (Images/name.png beside the program); a blank placeholder where the art is missing.
    /// </summary>
    public static class Images
    {
        public static BitmapImage GetBitmapImage(string name)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", name + ".png");
            BitmapImage image = new BitmapImage();

            image.BeginInit();
            // OnLoad reads the whole image during EndInit, so no file or stream stays open
            // afterwards.
            image.CacheOption = BitmapCacheOption.OnLoad;
            if (File.Exists(path))
            {
                image.UriSource = new Uri(path);
            }
            else
            {
                MemoryStream stream = new MemoryStream();
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                // 16 × 16 pixels at 4 bytes each gives a stride of 16 * 4 = 64. The zeroed bytes
                // make every pixel fully transparent.
                encoder.Frames.Add(BitmapFrame.Create(BitmapSource.Create(16, 16, 96, 96, PixelFormats.Bgra32, null, new byte[16 * 16 * 4], 16 * 4)));
                encoder.Save(stream);
                stream.Position = 0;
                image.StreamSource = stream;
            }
            image.EndInit();
            image.Freeze();

            return image;
        }

        public static void GetBitmapImageAsync(string name, Action<string, BitmapImage> onImageLoaded)
        {
            // The callback runs on the pool thread, not the UI thread; the Freeze above is what
            // lets the image be used there.
            Task.Run(() => onImageLoaded(name, GetBitmapImage(name)));
        }
    }
}
