/*
 * Checks BitmapCreator's font sheets by counting pixels whose ARGB matches exactly. The tests
 * check that both overloads yield only the background and text colours, that an out-of-range
 * channel throws, and that the sheet is a 32-by-8 grid with a blank top row. Each later cell must
 * hold as many lit pixels as its character drawn alone.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using Font2Bmp.Library;
using Xunit;

namespace Font2Bmp.Tests
{
    public class BitmapCreatorTests
    {
        private static readonly Font TestFont = new Font("DejaVu Sans", 12);

        /// <summary>
        /// Right and Bottom are exclusive, so the scan covers exactly Width times Height pixels;
        /// ToArgb includes alpha in the match.
        /// </summary>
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

        private static void AssertOnlyTwoColours(Bitmap bitmap, Color background, Color text)
        {
            Rectangle all = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            int textPixels = CountPixels(bitmap, all, text);

            Assert.True(textPixels > 0);
            // Background and text counts must add up to every pixel, so any third shade, such as
            // an antialiased edge, fails.
            Assert.Equal(bitmap.Width * bitmap.Height, CountPixels(bitmap, all, background) + textPixels);
        }

        [Fact]
        public void ColourOverloadDrawsOnlyTheTwoColours()
        {
            AssertOnlyTwoColours(BitmapCreator.CreateFontBitmap(TestFont, Color.Black, Color.White), Color.Black, Color.White);
        }

        [Fact]
        public void ChannelOverloadUsesTheGivenChannels()
        {
            AssertOnlyTwoColours(BitmapCreator.CreateFontBitmap(TestFont, 10, 20, 30, 200, 150, 100), Color.FromArgb(10, 20, 30), Color.FromArgb(200, 150, 100));
        }

        [Fact]
        public void ChannelOutOfRangeThrows()
        {
            // 300 is outside the 0 to 255 range of a colour channel.
            Assert.Throws<ArgumentException>(() => BitmapCreator.CreateFontBitmap(TestFont, 0, 0, 0, 300, 0, 0));
        }

        [Fact]
        public void EveryGlyphStandsWholeInItsCellBelowABlankRow()
        {
            Bitmap bitmap = BitmapCreator.CreateFontBitmap(TestFont, Color.Black, Color.White);
            // Integer division; the next two asserts fail if the size is not an exact multiple.
            int cellWidth = bitmap.Width / 32;
            int cellHeight = bitmap.Height / 8;

            Assert.Equal(cellWidth * 32, bitmap.Width);
            Assert.Equal(cellHeight * 8, bitmap.Height);
            Assert.Equal(0, CountPixels(bitmap, new Rectangle(0, 0, bitmap.Width, cellHeight), Color.White));

            for (int i = 32; i < 127; i++)
            {
                Bitmap alone = new Bitmap(24, 24);
                Graphics g = Graphics.FromImage(alone);
                // One-bit rendering gives pure white or black, so these counts can be compared
                // with the two-colour sheet.
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                g.Clear(Color.Black);
                g.DrawString(((char)i).ToString(), TestFont, Brushes.White, new PointF(0, 0));

                // Character 65 has index 33, so it sits in column 1 of row 2, one row lower than
                // index 33 / 32 because of the blank top row.
                Rectangle cell = new Rectangle((i - 32) % 32 * cellWidth, ((i - 32) / 32 + 1) * cellHeight, cellWidth, cellHeight);
                Assert.Equal(CountPixels(alone, new Rectangle(0, 0, alone.Width, alone.Height), Color.White), CountPixels(bitmap, cell, Color.White));
            }
        }
    }
}
