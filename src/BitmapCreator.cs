/*
 * Draws each printable ASCII character, from space to tilde, into its own scratch bitmap and finds
 * the box around its text-coloured pixels, then copies those crops into one sheet.
 * GetGlyphDimensions measures each glyph, and CreateFontBitmap uses those boxes to set a shared
 * cell size and each glyph's crop. Cells are as wide as the widest glyph and span from the highest
 * glyph top to the lowest glyph bottom, so glyphs keep a common vertical alignment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

namespace Font2Bmp.Library
{
    public class BitmapCreator
    {
        /// <summary>
        /// Builds fully opaque colours; Color.FromArgb throws if a channel is outside 0 to 255.
        /// </summary>
        public static Bitmap CreateFontBitmap(Font font, int backgroundR, int backgroundG, int backgroundB, int textR, int textG, int textB)
        {
            return CreateFontBitmap(font, Color.FromArgb(backgroundR, backgroundG, backgroundB), Color.FromArgb(textR, textG, textB));
        }
        public static Bitmap CreateFontBitmap(Font font, Color backgroundColour, Color textColour)
        {
            // Without antialiasing every inked pixel is exactly the text colour, which the exact
            // ARGB match in GetGlyphDimensions needs; blended edge pixels would not be counted.
            TextRenderingHint renderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            List<Bitmap> individualGlyphBitmaps = new List<Bitmap>();
            List<Rectangle> glyphDimensions = new List<Rectangle>();

            int maxCharacterWidth = 0;
            int maxCharacterHeight = 0;
            int minimumYOffset = font.Height;

            Brush backgroundBrush = new SolidBrush(backgroundColour);
            Brush textBrush = new SolidBrush(textColour);

            for (int i = 32; i < 127; i++)
            {
                string c = ((char)i).ToString();

                // Each side is twice the truncated point size, e.g. size 12.5 gives 24 by 24
                // pixels; ink beyond that is cut off before measuring.
                Bitmap individualGlyphBitmap = new Bitmap((int)font.Size * 2, (int)font.Size * 2);
                individualGlyphBitmaps.Add(individualGlyphBitmap);

                Graphics g = Graphics.FromImage(individualGlyphBitmap);
                g.TextRenderingHint = renderingHint;

                g.FillRectangle(backgroundBrush, new Rectangle(0, 0, individualGlyphBitmap.Width, individualGlyphBitmap.Height));
                g.DrawString(c, font, textBrush, new PointF(0, 0));
                g.Dispose();

                Rectangle glyphDimension = GetGlyphDimensions(individualGlyphBitmap, textColour);
                glyphDimensions.Add(glyphDimension);

                if (glyphDimension.Width > maxCharacterWidth)
                {
                    maxCharacterWidth = glyphDimension.Width;
                }

                // Tracks the lowest bottom edge rather than the tallest glyph, so subtracting the
                // smallest top later gives a cell tall enough for every glyph.
                if (glyphDimension.Height + glyphDimension.Y > maxCharacterHeight)
                {
                    maxCharacterHeight = glyphDimension.Height + glyphDimension.Y;
                }

                if (minimumYOffset > glyphDimension.Y)
                {
                    minimumYOffset = glyphDimension.Y;
                }
            }

            // For example, tops from 3 to 5 and a lowest bottom of 17 give a cell height of 14.
            maxCharacterHeight -= minimumYOffset;

            int bitmapWidth = maxCharacterWidth * 32;
            int bitmapHeight = maxCharacterHeight * 4 * 2;

            Bitmap bitmap = new Bitmap(bitmapWidth, bitmapHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics bitmapGraphics = Graphics.FromImage(bitmap);

            bitmapGraphics.FillRectangle(backgroundBrush, new Rectangle(0, 0, bitmap.Width, bitmap.Height));

            int individualGlyphBitmapIndex = 0;

            // Rows 1 to 3 give 96 slots for the 95 glyphs, so row 0 stays background and the index
            // check stops at the last slot.
            for (int j = 1; j < 4; j++)
            {
                for (int i = 0; i < 32; i++)
                {
                    if (individualGlyphBitmapIndex >= glyphDimensions.Count)
                    {
                        break;
                    }

                    // A glyph with no ink, such as space, gets a negative width and leaves its
                    // cell empty.
                    if (glyphDimensions[individualGlyphBitmapIndex].Width > 0)
                    {
                        // The crop starts at the glyph's own left edge but at the shared top, and
                        // has the same size as the destination, so the copy is pixel for pixel.
                        Rectangle currentSource = new Rectangle(glyphDimensions[individualGlyphBitmapIndex].X, minimumYOffset, glyphDimensions[individualGlyphBitmapIndex].Width, maxCharacterHeight);
                        Rectangle currentDest = new Rectangle(i * maxCharacterWidth, j * maxCharacterHeight, glyphDimensions[individualGlyphBitmapIndex].Width, maxCharacterHeight);
                        bitmapGraphics.DrawImage(individualGlyphBitmaps[individualGlyphBitmapIndex], currentDest, currentSource, GraphicsUnit.Pixel);
                    }

                    individualGlyphBitmapIndex++;
                }
            }

            bitmapGraphics.Dispose();
            backgroundBrush.Dispose();
            textBrush.Dispose();
            foreach (Bitmap individualGlyphBitmap in individualGlyphBitmaps)
            {
                individualGlyphBitmap.Dispose();
            }

            return bitmap;
        }

        /// <summary>
        /// Scans every pixel for an exact colour match. With no match on a 24 by 24 bitmap it
        /// returns (24, 24, -24, -24), whose Y plus Height is 0.
        /// </summary>
        private static Rectangle GetGlyphDimensions(Bitmap bmp, Color colour)
        {
            int minX = bmp.Width;
            int minY = bmp.Height;

            int maxY = -1;
            int maxX = -1;

            int colourArgb = colour.ToArgb();

            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    if (bmp.GetPixel(x, y).ToArgb() == colourArgb)
                    {
                        if (minX > x)
                        {
                            minX = x;
                        }
                        if (minY > y)
                        {
                            minY = y;
                        }
                        if (maxY < y)
                        {
                            maxY = y;
                        }
                        if (maxX < x)
                        {
                            maxX = x;
                        }
                    }
                }
            }

            return new Rectangle(minX, minY, maxX - minX + 1, maxY - minY + 1);
        }
    }
}
