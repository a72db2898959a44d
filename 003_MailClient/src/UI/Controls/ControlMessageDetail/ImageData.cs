namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// An image of a mail: its bytes (null when only a file of it is known) and its MIME type.
/// </summary>
public class ImageData
{
	public ImageData(byte[]? data, string mimeType)
	{
		Data = data;
		MimeType = mimeType;
	}

	public byte[]? Data { get; }

	public string MimeType { get; }
}
