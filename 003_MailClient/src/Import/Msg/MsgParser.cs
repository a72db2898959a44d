using MailClient.Mail;
using OpenMcdf;

namespace MailClient.Import.Msg;

/// <summary>
/// A message read from an Outlook message file (.msg, OLE compound file): rebuilt as MIME the way
/// <see cref="MsgImport"/> does it, then read as any RFC 5322 message.
/// </summary>
public class MsgParser : MailParser
{
	/// <summary>Reads the Outlook message this stream holds; the stream stays open.</summary>
	public MsgParser(Stream stream)
		: base(ToMime(stream))
	{
	}

	private static byte[] ToMime(Stream stream)
	{
		using var root = RootStorage.Open(stream, StorageModeFlags.LeaveOpen);
		var message = MsgImport.ToMimeMessage(root);
		using var raw = new MemoryStream();
		message.WriteTo(raw);
		return raw.ToArray();
	}
}
