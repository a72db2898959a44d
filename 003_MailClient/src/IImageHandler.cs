namespace MailClient;

/// <summary>An image offered to the editors and views (pasted, dropped or attached): its name and its data.</summary>
public interface IImageHandler
{
	string GetName();

	/// <summary>Opens the image data; give the stream back with <see cref="CloseDataStream"/>.</summary>
	Stream GetDataStream();

	void CloseDataStream(Stream stream);
}
