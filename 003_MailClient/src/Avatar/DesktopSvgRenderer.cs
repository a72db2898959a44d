/*
 * Rasterizes SVG data to PNG in place: it reads the SVG from a fresh view of the stream, then
 * rewinds and writes the PNG over the same stream, returning false on any failure.
 */
using MailClient.Streams;
using Svg;

namespace MailClient.Avatar
{
    class DesktopSvgRenderer : IPlatformSvgRenderer
    {
		public bool TrySaveAsPng(ScatteredMemoryStream inputOutputStream, int rasterWidth, int rasterHeight)
		{
			try
			{
				var document = SvgDocument.Open<SvgDocument>(inputOutputStream.CreateNewStream());
				// With a height of 0, the Svg library derives the height from the document's
				// aspect ratio.
				using var raster = document.Draw(rasterWidth, 0); 

				inputOutputStream.Position = 0;
				raster.Save(inputOutputStream, ImageHandler.pngEncoder, null);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static DesktopSvgRenderer Instance { get; } = new DesktopSvgRenderer();
	}
}
