using MailClient.Streams;

namespace MailClient.Avatar;

/// <summary>Draws SVG pictures (BIMI logos, SVG icons) as PNG.</summary>
public interface IPlatformSvgRenderer
{
	/// <summary>Reads the SVG in the stream and writes it over the stream, from its start, as a PNG of the width given (the height follows the picture's proportions when 0).</summary>
	bool TrySaveAsPng(ScatteredMemoryStream inputOutputStream, int rasterWidth, int rasterHeight);
}
