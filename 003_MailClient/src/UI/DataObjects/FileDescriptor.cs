/*
 * Plain descriptors pairing a file name, optional length and UTC times with a content stream
 * factory; the temp variant records opened streams so they can be disposed together.
 */
namespace MailClient.UI.DataObjects;

#nullable enable
public class FileDescriptor : IFileDescriptor
{
	public string Name { get; set; } = string.Empty;
	public BaseDataObject.Func<Stream> GetStream { get; set; } = () => Stream.Null;
	public long? Length { get; set; }
	public DateTime? CreateTimeUtc { get; set; }
	public DateTime? ChangeTimeUtc { get; set; }
}

public class TempFileDescriptor : FileDescriptor
{
	public List<Stream> OpenedStreams { get; } = [];

	public void DisposeOpenedStreams()
	{
		foreach (Stream o in OpenedStreams)
		{
			o.Dispose();
		}
		OpenedStreams.Clear();
	}
}
