namespace MailClient.Avatar;

/// <summary>What a downloaded avatar picture was: its format and size, and the size it was made into (0 when kept as it was).</summary>
public class ImageInfo
{
	public ImageInfo(string format, int width, int height, int resizedTo = 0)
	{
		Format = format;
		Width = width;
		Height = height;
		ResizedTo = resizedTo;
	}

	/// <summary>The picture's format as read ("Png", or the decoder's name of it).</summary>
	public string Format { get; }

	public int Width { get; }

	public int Height { get; }

	/// <summary>The size of the square the picture was made into; 0 when it was kept as it came.</summary>
	public int ResizedTo { get; }

	public override string ToString() => ResizedTo > 0 ? $"{Format} {Width}x{Height} -> {ResizedTo}" : $"{Format} {Width}x{Height}";
}
