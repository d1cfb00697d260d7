using System.Drawing;
using Font2Bmp.Library;
using Xunit;

namespace Font2Bmp.Tests
{
    public class BitmapCreatorTests
    {
        private static readonly Font TestFont = new Font("DejaVu Sans", 12);

        private static int CountPixels(Bitmap bmp, Rectangle area, Color colour)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    if (bmp.GetPixel(x, y).ToArgb() == colour.ToArgb())
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        [Fact]
        public void ColourOverloadDrawsOnlyTheTwoColours()
        {
            Bitmap bitmap = BitmapCreator.CreateFontBitmap(TestFont, Color.Black, Color.White);
            Rectangle all = new Rectangle(0, 0, bitmap.Width, bitmap.Height);

            Assert.True(CountPixels(bitmap, all, Color.White) > 0);
            Assert.Equal(bitmap.Width * bitmap.Height, CountPixels(bitmap, all, Color.Black) + CountPixels(bitmap, all, Color.White));
        }
    }
}
