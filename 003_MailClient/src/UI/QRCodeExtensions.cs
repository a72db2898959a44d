/*
 * Renders a QR module matrix into a GDI+ bitmap, one square of pixelsPerModule pixels per module,
 * and works out the bitmap's side length. The matrix is treated as already holding a four-module
 * border on each side. When quiet zones are off, the size shrinks by eight modules and drawing
 * shifts up and left by four, so that border is cut away.
 */
using QRCoder;
using System.Drawing;
using QRCoder;

namespace MailClient.UI;

public static class QRCodeExtensions
{
    public static int GetGraphicSize(this QRCodeData data, int pixelsPerModule, bool drawQuietZones = true)
    {
        // Same formula as in GetGraphic: for a 33-module matrix at 10 pixels per module this gives
        // 330 with quiet zones and (33 - 8) * 10 = 250 without.
        return (data.ModuleMatrix.Count - (drawQuietZones ? 0 : 8)) * pixelsPerModule;
    }

    public static Bitmap GetGraphic(this QRCodeData data, int pixelsPerModule)
    {
        return GetGraphic(data, pixelsPerModule, Color.Black, Color.White, true);
    }

    public static Bitmap GetGraphic(this QRCodeData data, int pixelsPerModule, Color darkColor, Color lightColor, bool drawQuietZones = true)
    {
        int size = (data.ModuleMatrix.Count - (drawQuietZones ? 0 : 8)) * pixelsPerModule;
        int offset = (drawQuietZones ? 0 : (4 * pixelsPerModule));
        Bitmap bitmap = new Bitmap(size, size);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            using SolidBrush lightBrush = new SolidBrush(lightColor);
            using SolidBrush darkBrush = new SolidBrush(darkColor);
            // The loops run to size + offset because every square is drawn shifted back by offset,
            // and the squares that land at negative coordinates are clipped. The index (j + ppm) /
            // ppm - 1 equals j / ppm: with 10 pixels per module, j = 20 gives 30 / 10 - 1 = 2. The
            // i value is x and picks the column, while j is y and picks the row.
            for (int i = 0; i < size + offset; i += pixelsPerModule)
            {
                for (int j = 0; j < size + offset; j += pixelsPerModule)
                {
                    if (data.ModuleMatrix[(j + pixelsPerModule) / pixelsPerModule - 1][(i + pixelsPerModule) / pixelsPerModule - 1])
                    {
                        graphics.FillRectangle(darkBrush, new Rectangle(i - offset, j - offset, pixelsPerModule, pixelsPerModule));
                    }
                    else
                    {
                        graphics.FillRectangle(lightBrush, new Rectangle(i - offset, j - offset, pixelsPerModule, pixelsPerModule));
                    }
                }
            }
            graphics.Save();
        }
        return bitmap;
    }
}
