using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace MailClient.UI;

/// <summary>
/// Draws the icons of files by their extension: a page with a folded corner and, in a colored
/// band, the extension ("PDF", "DOCX"); the color tells the kind of file (documents, tables,
/// images, archives, ...).
/// </summary>
public static class ThumbnailUtility
{
	/// <summary>The icon of a file (by the extension of the name) at the size in pixels.</summary>
	public static Image GenerateIconForFileExtension(string fileName, int width, int height)
	{
		width = Math.Max(8, width);
		height = Math.Max(8, height);
		string extension = Path.GetExtension(fileName ?? string.Empty).TrimStart('.').ToUpperInvariant();
		if (extension.Length > 4)
			extension = extension.Substring(0, 4);

		var bitmap = new Bitmap(width, height);
		using var g = Graphics.FromImage(bitmap);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
		g.Clear(Color.Transparent);

		// The page: three quarters as wide as high, centered, with the top right corner folded.
		float pageHeight = height * 0.92f;
		float pageWidth = Math.Min(width * 0.9f, pageHeight * 0.78f);
		float left = (width - pageWidth) / 2, top = (height - pageHeight) / 2;
		float fold = pageWidth * 0.3f;
		var page = new[]
		{
			new PointF(left, top), new PointF(left + pageWidth - fold, top), new PointF(left + pageWidth, top + fold),
			new PointF(left + pageWidth, top + pageHeight), new PointF(left, top + pageHeight),
		};
		using (var paper = new SolidBrush(Color.White))
			g.FillPolygon(paper, page);
		using (var edge = new Pen(Color.FromArgb(150, 150, 150), Math.Max(1f, width / 32f)))
		{
			g.DrawPolygon(edge, page);
			g.DrawLines(edge, new[] { new PointF(left + pageWidth - fold, top), new PointF(left + pageWidth - fold, top + fold), new PointF(left + pageWidth, top + fold) });
		}

		if (extension.Length > 0 && width >= 16)
		{
			// The band with the extension, across the lower part of the page.
			var band = new RectangleF(left - pageWidth * 0.08f, top + pageHeight * 0.52f, pageWidth * 0.9f, pageHeight * 0.28f);
			using (var brush = new SolidBrush(KindColor(extension)))
				g.FillRectangle(brush, band);
			float fontSize = Math.Max(4f, band.Height * 0.6f * (extension.Length > 3 ? 0.8f : 1f));
			using var font = new Font(FontFamily.GenericSansSerif, fontSize, FontStyle.Bold, GraphicsUnit.Pixel);
			using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };
			g.DrawString(extension, font, Brushes.White, band, format);
		}
		return bitmap;
	}

	/// <summary>The color of a kind of file.</summary>
	private static Color KindColor(string extension) => extension switch
	{
		"PDF" => Color.FromArgb(214, 48, 49),
		"DOC" or "DOCX" or "ODT" or "RTF" or "TXT" or "PAGE" => Color.FromArgb(43, 87, 154),
		"XLS" or "XLSX" or "ODS" or "CSV" or "NUMB" => Color.FromArgb(33, 115, 70),
		"PPT" or "PPTX" or "ODP" or "KEY" => Color.FromArgb(208, 71, 38),
		"JPG" or "JPEG" or "PNG" or "GIF" or "BMP" or "TIF" or "TIFF" or "HEIC" or "SVG" or "WEBP" => Color.FromArgb(142, 68, 173),
		"ZIP" or "RAR" or "7Z" or "GZ" or "TAR" or "BZ2" => Color.FromArgb(127, 140, 141),
		"MP3" or "WAV" or "M4A" or "FLAC" or "OGG" => Color.FromArgb(230, 126, 34),
		"MP4" or "MOV" or "AVI" or "MKV" or "WMV" => Color.FromArgb(192, 57, 43),
		"EML" or "MSG" or "ICS" or "VCF" => Color.FromArgb(0, 120, 215),
		_ => Color.FromArgb(100, 110, 120),
	};
}
