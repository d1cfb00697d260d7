/*
 * Example start for the library: takes a font family, a size, an output PNG path and, optionally,
 * six channels (background R G B, then text R G B), and saves the font bitmap as PNG.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Font2Bmp.Library;

namespace Font2Bmp.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Font font = new Font(args[0], float.Parse(args[1]));
            Bitmap bitmap;

            if (args.Length > 3)
            {
                bitmap = BitmapCreator.CreateFontBitmap(font, int.Parse(args[3]), int.Parse(args[4]), int.Parse(args[5]), int.Parse(args[6]), int.Parse(args[7]), int.Parse(args[8]));
            }
            else
            {
                bitmap = BitmapCreator.CreateFontBitmap(font, Color.Black, Color.White);
            }

            bitmap.Save(args[2], ImageFormat.Png);
        }
    }
}
