/*
 * Normalizes an avatar held in a stream into a square PNG no wider than avatarSize, writing the
 * result back into that same stream. A near-square PNG within maxAvatarSize is accepted untouched.
 * Anything else is decoded, offered to shouldIgnore, cropped to its centered square and scaled
 * down. For example, 300x200 gives diameter 200 and x = 50, and with avatarSize 64 a 64x64 PNG is
 * drawn.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using MailClient.Streams;

namespace MailClient.Avatar
{
    class ImageHandler : IImageHandler
    {
        public static ImageHandler Instance { get; } = new ImageHandler();

        /// <summary>
        /// First throws at type initialization if the system has no PNG encoder.
        /// </summary>
        public static readonly ImageCodecInfo pngEncoder = ImageCodecInfo.GetImageEncoders()
            .First(c => c.FormatID == ImageFormat.Png.Guid);


		public bool TryTranscodeAvatarAsPngOfOptimalSize(
			ScatteredMemoryStream sms,
			int avatarSize,
			int maxAvatarSize,
			string email,
			out ImageInfo info,
			IImageHandler.IgnoreImageDelegate? shouldIgnore = null)
		{
			// A width/height difference of 1 still counts as square, so a 97x96 PNG passes when 97
			// <= maxAvatarSize.
			if (Utils.IsPng(sms, out int cwidth, out int cheight) &&
			(Math.Abs(cwidth - cheight) <= 1) && cwidth <= maxAvatarSize)
			{
				info = new ImageInfo("Png", cwidth, cheight);
				if(shouldIgnore?.Invoke(info) == true)
				{
					info = default;
					return false;
				}
				return true;
			}

			Image? image = null;

			try
			{
				image = Image.FromStream(sms);


				string imageFormat = image.RawFormat.ToString();
				info = new ImageInfo(imageFormat, image.Width, image.Height);

                if (shouldIgnore?.Invoke(info) == true)
                {
                    info = default;
                    return false;
                }

                // Rewinding makes the PNG overwrite the original bytes from the start of the
                // stream.
                sms.Position = 0;

				// Crop the image to a square and resize it
				int x = 0, y = 0;
				int imageWidth = image.Width;
				int imageHeight = image.Height;


				int diameter = image.Width;
				if (image.Width < image.Height)
				{
					diameter = image.Width;
					y = (image.Height - image.Width) / 2;
				}
				else if (image.Height < image.Width)
				{
					diameter = image.Height;
					x = (image.Width - image.Height) / 2;
				}

				// Images smaller than avatarSize are never scaled up; a 40x40 source with
				// avatarSize 64 stays 40x40.
				int resizeTo = Math.Min(avatarSize, diameter);

				using (var bitmap = new Bitmap(resizeTo, resizeTo, PixelFormat.Format32bppArgb))
				using (var graphics = Graphics.FromImage(bitmap))
				{
					graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

					graphics.DrawImage(image, new Rectangle(0, 0, resizeTo, resizeTo), new Rectangle(x, y, diameter, diameter), GraphicsUnit.Pixel);

					bitmap.Save(sms, ImageHandler.pngEncoder, null);

					// The returned info keeps the source format and original dimensions, plus the
					// target avatarSize.
					info = new ImageInfo(imageFormat, imageWidth, imageHeight, avatarSize);
					return true;
				}
			}
			catch
			{
				// Any decode or draw failure yields false with default info; finally still
				// disposes the decoded image.
				info = default;
				return false;
			}
			finally
			{
				image?.Dispose();
			}
		}
	}
}
