/*
 * Builds four variants of a setting icon from an ImageList: the original (Yes), a grayscale copy
 * with a red cross (No), and 40%-opacity versions of both. Refresh picks a base size from the list
 * and builds the set. If the images support several resolutions, it also adds every other size the
 * list offers, matched to the base set index by index. The constructor calls Refresh, so the
 * images array is filled before any property reads it.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.ImageList;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace MailClient.UI;

public class SettingImages
{
    /// <summary>
    /// Always four entries, in the order Yes, No, YesAlpha, NoAlpha, which the properties at the
    /// end index by position.
    /// </summary>
    private Image[] images;
    private ImageList list;

    public SettingImages(ImageList list, Size size, bool invert)
    {
        this.list = list;
        Refresh(size, invert);
    }

    [MemberNotNull(nameof(images))]
    public void Refresh(Size size, bool invert)
    {
        // When the list has no image suitable for the requested size, the base size falls back to
        // 16x16.
        Size size2 = (list.GetSuitableImageForSize(size, false)?.Size) ?? new Size(16, 16);
        images = CreateImages(list, size2, invert);
        // The base size is skipped in the loop so it is not added twice. images2[i] lines up with
        // images[i] because CreateImages returns the same four-slot order for every size.
        if (images[0].SupportsMultipleResolutions())
        {
            foreach (Size availableSize in list.GetAvailableSizes(true))
            {
                if (availableSize != size2)
                {
                    Image[] images2 = CreateImages(list, availableSize, invert);
                    for (int i = 0; i < images.Length; i++)
                    {
                        images[i].AddResolution(images2[i]);
                    }
                }
            }
        }
    }

    public Image[] CreateImages(ImageList list, Size size, bool invert)
    {
        Image image = list.GetSuitableImageForSize(size, invert);

        const float width = 2.5f;
        // The cross is inset from each corner by sqrt(2) * 2.5, about 3.54 px.
        float mr = (float)(Math.Sqrt(2.0) * width);
        Pen P = new Pen(Color.Red, 1.8f);

        const float alpha = 0.4f;

        ImageAttributes iaTransparent = new ImageAttributes();
        ColorMatrix matrixTransparent = new ColorMatrix();
        // Matrix33 scales the alpha channel: the identity matrix times 0.4 draws the image at 40%
        // opacity.
        matrixTransparent.Matrix33 *= alpha;
        iaTransparent.SetColorMatrix(matrixTransparent);

        const float grayscale = 0.8f;

        ImageAttributes iaGrayscale = new ImageAttributes();
        // Each output R, G and B channel becomes 0.3 R + 0.59 G + 0.11 B, so pixels turn gray by
        // luminance. Matrix33 then scales alpha to 0.8.
        ColorMatrix matrixGrayscale = new ColorMatrix([[0.3f, 0.3f, 0.3f, 0, 0], [0.59f, 0.59f, 0.59f, 0, 0], [0.11f, 0.11f, 0.11f, 0, 0], [0, 0, 0, 1, 0], [0, 0, 0, 0, 1]]);
        matrixGrayscale.Matrix33 *= grayscale;
        iaGrayscale.SetColorMatrix(matrixGrayscale);

        // Yes is the list's image itself, stored with no redraw.
        Image yesImage = image;
        Image imageNoAlpha;


        Rectangle rectImage1 = new Rectangle(0, 0, image.Width, image.Height);

        Image imageNo = new Bitmap(image.Width, image.Height);
        using Graphics gr = Graphics.FromImage(imageNo);

        // The gray copy is drawn before the quality settings are changed, so antialiasing applies
        // only to the cross lines.
        gr.DrawImage(image, rectImage1, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, iaGrayscale);
        gr.CompositingQuality = CompositingQuality.AssumeLinear;
        gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
        gr.SmoothingMode = SmoothingMode.AntiAlias;
        // The two diagonals form an X. For a 16 px image they run between about 3.54 and 16 - 3.54
        // - 1 = 11.46 on each axis.
        gr.DrawLine(P, mr, mr, image.Width - mr - 1, image.Height - mr - 1);
        gr.DrawLine(P, mr, image.Height - mr - 1, image.Width - mr - 1, mr);


        Image imageAlpha = new Bitmap(image.Width, image.Height);
        using (Graphics gr2 = Graphics.FromImage(imageAlpha))
        {
            gr2.DrawImage(image, rectImage1, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, iaTransparent);
        }
        imageNoAlpha = new Bitmap(image.Width, image.Height);
        using (Graphics gr4 = Graphics.FromImage(imageNoAlpha))
        {
            // Drawing the crossed gray image through the transparency matrix yields the crossed
            // icon at 40% opacity.
            gr4.DrawImage(imageNo, rectImage1, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, iaTransparent);
        }

        Image[] images = [yesImage, imageNo, imageAlpha, imageNoAlpha];
        iaTransparent.Dispose();
        iaGrayscale.Dispose();
        return images;
    }

    public Image Yes => images[0];
    public Image No => images[1];
    public Image YesAlpha => images[2];
    public Image NoAlpha => images[3];
}
