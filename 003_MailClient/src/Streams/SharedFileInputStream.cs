namespace MailClient.Streams;

/// <summary>Reads a file while letting others read, write and delete it.</summary>
public class SharedFileInputStream : FileStream
{
	public SharedFileInputStream(string path)
		: base(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete)
	{
	}
}
