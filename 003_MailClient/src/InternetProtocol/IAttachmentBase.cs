using System.IO;

namespace InternetProtocol;

/// <summary>
/// Content that MsgProtocol can serve for a cid: reference: its bytes and MIME type.
/// </summary>
public interface IAttachmentBase
{
	Stream ContentStream { get; }

	string ContentType { get; }
}
