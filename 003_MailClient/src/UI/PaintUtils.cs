using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using MailClient.UI.Categories;
using MailClient.Utils;
using MailClient.Categories;
using CommonPaintUtils = MailClient.Common.UI.CommonPaintUtils;
using ExtendedGraphics = MailClient.Common.UI.ExtendedGraphics;
using System.Windows.Forms;
using MailClient.Common.UI;
using CommonUIUtils = MailClient.Common.UI.CommonUIUtils;
using FontCache = MailClient.Common.UI.FontCache;

namespace MailClient.UI
{
    public static class PaintUtils
    {
        /// <summary>
        /// Lightens and Darkens image
        /// </summary>
        /// <param name="bitmap">Input Bitmap</param>
        /// <param name="amount">
        /// - to 255 to Darken.
        /// + to 255 to Lighten.
        /// </param>
        public static unsafe void LightenImage(Bitmap bitmap, int amount)
        {
            //Check if the value is valid.
            if (amount < -255 || amount > 255)
            {
                return;
            }

            // Locked as 32bpp ARGB, so each pixel is exactly 4 bytes.
            BitmapData bmData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
                                                ImageLockMode.ReadWrite,
                                                PixelFormat.Format32bppArgb);
            int stride = bmData.Stride;
            IntPtr Scan0 = bmData.Scan0;

            int nVal = 0;
            byte* p = (byte*)Scan0;
            // Bytes to skip at the end of each row when stride exceeds width×4. For example width
            // 10 gives 40 data bytes, and stride 40 gives offset 0.
            int nOffset = stride - bitmap.Width * 4;
            int nWidth = bitmap.Width * 4;

            for (int y = 0; y < bitmap.Height; ++y)
            {
                for (int x = 0; x < nWidth; ++x)
                {
                    // Every byte is shifted, alpha included, so lightening also raises opacity.
                    // For example 230 + 50 clamps to 255, and 30 − 50 clamps to 0.
                    nVal = (*p) + amount;

                    if (nVal < 0) { nVal = 0; }
                    if (nVal > 255) { nVal = 255; }

                    *p = (byte)nVal;

                    ++p;

                }
                p += nOffset;
            }

            bitmap.UnlockBits(bmData);

            return;
        }

        /// <summary>
        /// Try to get a color representation for an item based on categories in CategorizableItem (see IViewProvider).
        /// </summary>
        /// <param name="background">current backcolor, e.g. for the item row in a list control</param>
        /// <param name="fallbackColor">default color to use when a category wasn't found or had no color or 'UseCategoryColorsForLists' is off</param>
        /// <returns>first category color if found, otherwise fallbackColor</returns>
        public static Color GetCategorizableItemColorForDataGrid(MailClient.Storage.Application.ICategorizableItem item, MailClient.Storage.Application.IViewProvider viewProvider, Color background, Color fallbackColor)
        {
            // When the setting is off, or no category is found, fallbackColor is returned
            // unchanged.
            if (MailClient.Program.Settings.UseCategoryColorsForLists)
            {
                // Only the first display category decides the colour.
                CategoryItem category = UI.Categories.CommonOperations.GetDisplayCategories(item, viewProvider, true, false).FirstOrDefault();
                if (category != null)
                {
                    return ChangeColorForLowContrast(category.GetDrawingColor(), background);
                }
            }
            return fallbackColor;
        }

        /// <summary>
        /// Adjust OR value based on a comparison to another. If no adjustment was made the color stays the same (might be too dark/light to read).
        /// </summary>
        public static Color ChangeColorForLowContrast(Color clr, Color backColor)
        {
            int contrast = clr.GetYiqContrast(backColor);
            // Below a YIQ contrast of 65, lightness moves by (65 − contrast)/100. For example
            // contrast 45 gives 0.20, lighter on dark backgrounds and darker on light ones,
            // clamped to 0–1.
            if (contrast < 65)
            {
                // adjust lightness depending on difference
                float hue = clr.GetHue() / 360f;
                float satu = clr.GetSaturation();
                float lightness = clr.GetBrightness();

                if (ColorExtensions.IsDarkColor(backColor))
                {
                    clr = Common.UI.CommonPaintUtils.ColorFromHSL(hue, satu, Math.Min(1.0f, lightness + ((65f - contrast) / 100)));
                }
                else
                {
                    clr = Common.UI.CommonPaintUtils.ColorFromHSL(hue, satu, Math.Max(0.0f, lightness - ((65f - contrast) / 100)));
                }
            }
            return clr;
        }

        public static Color ChangeColorLightness(Color clr, float lightnessOffset)
        {
            float hue = clr.GetHue() / 360f;
            float satu = clr.GetSaturation();
            float lightness = clr.GetBrightness();
            // The result is clamped, for example 0.9 + 0.2 gives 1.0.
            return Common.UI.CommonPaintUtils.ColorFromHSL(hue, satu, Math.Max(0.0f, Math.Min(1.0f, lightness + lightnessOffset)));
        }

        public static Image DrawTextIntoCalendarBitmap(Image bmp, string text, Color clr, Font font)
        {
            const float percentPadding = .1f;    // max .5f
            const float percentHeight = .5f;     // max 1.0f

            Size size = bmp.Size;
            Bitmap bitmap = new Bitmap(size.Width, size.Height);
            Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

            // The text box has 10% padding on each side and starts at 35% of the height. Its
            // height is 50% of the width. For a 32×32 image this gives (3.2, 11.2, 25.6, 16) and a
            // 16 px font.
            RectangleF rect2 = new RectangleF((percentPadding) * size.Width, 0.35f * size.Height, (1 - 2 * percentPadding) * size.Width, percentHeight * size.Width);
            var newFont = FontCache.CreateFont(font.FontFamily, rect2.Height, FontStyle.Bold, GraphicsUnit.Pixel);

            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The source image is drawn first and the text on top. The result is a new bitmap
                // and bmp is left untouched.
                graphics.DrawImage(bmp, rect);
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

                using (SolidBrush brush = new SolidBrush(clr))
                {
                    graphics.DrawString(text, newFont, brush, rect2, new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Measures rectangle and text size for info box drawing
        /// </summary>
        public static (Size boxSize, Size textSize) MeasureInfoBox(Graphics g, string text, Font font)
        {
            // Null or empty text gives two empty sizes, matching DrawInfoBox, which draws nothing
            // for such text.
            if (string.IsNullOrEmpty(text))
            {
                return (Size.Empty, Size.Empty);
            }

            // use win forms compatible text size to ensure a suitable box
            var textSize = g != null ? TextRenderer.MeasureText(g, text, font) : TextRenderer.MeasureText(text, font);
            // The box is 4 px wider and 2 px taller than the text, for example 50×15 text gives a
            // 54×17 box.
            var boxSize = new Size(textSize.Width + 4, textSize.Height + 2);
            return (boxSize, textSize);
        }

        /// <summary>
        /// Draws an info box at a certain position.
        /// </summary>
        public static void DrawInfoBox(Graphics g, string text, Font font,
            Color foregroundColor, Color backgroundColor, Color strokeColor,
            Rectangle rectangle, int cornerRadius)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var oldMode = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            // draw box
            var drawRect = new RectangleF(rectangle.Location, rectangle.Size);

            // workaround rect "size" calculation (to fit correctly in tooltip)
            drawRect.X -= 0.5f;
            // The half-pixel shift makes the anti-aliased round rectangle fit the tooltip area.
            drawRect.Y -= 0.5f;

            bool drawText = false;
            // drawText records only that a box was drawn. The text itself is always drawn.
            if (!backgroundColor.IsTransparent())
            {
                drawText = true;
                using (var brush = new SolidBrush(backgroundColor))
                {
                    ExtendedGraphics.FillRoundRectangle(g, brush, drawRect, cornerRadius);
                }
            }
            if (!strokeColor.IsTransparent())
            {
                drawText = true;
                using (var pen = new Pen(strokeColor))
                {
                    ExtendedGraphics.DrawRoundRectangle(g, pen, drawRect, cornerRadius);
                }
            }

            // draw text with default rendering settings
            var oldTextRendering = g.TextRenderingHint;
            // Text uses default smoothing and rendering. Both settings are restored at the end.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            // The text moves right by 1 px only when a fill or outline was drawn.
            if (drawText)
            {
                // shift text
                rectangle.X += 1;
            }
            // PreserveGraphicsTranslateTransform makes the GDI text honour the translation set on
            // g.
            TextRenderer.DrawText(g, text, font, rectangle, foregroundColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding | TextFormatFlags.PreserveGraphicsTranslateTransform);
            g.TextRenderingHint = oldTextRendering;
            g.SmoothingMode = oldMode;
        }
    }
}
