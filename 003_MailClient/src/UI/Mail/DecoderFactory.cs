using System.Threading;
using MailClient.Mail;
using MailClient.Security;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Mail;

/// <summary>
/// Tells which messages must be decoded before they are read (signed or encrypted with S/MIME)
/// and decodes them.
/// </summary>
public static class DecoderFactory
{
	/// <summary>
	/// Whether the message is signed or encrypted as a whole with S/MIME (and is not decoded
	/// already). Messages with PGP blocks in their text are read as they are.
	/// </summary>
	public static bool IsDecoderNeeded(IMail mail)
	{
		if (mail == null || mail is ICryptographicDecoder)
			return false;
		try
		{
			return SMimeDecoder.IsSMime(mail.MimeStructure);
		}
		catch (Exception ex) when (ex is NotDownloadedException or System.IO.IOException)
		{
			// A message not downloaded cannot be told apart yet.
			return false;
		}
	}

	/// <summary>The decoded message; null when the message needs no decoding.</summary>
	public static async Task<ICryptographicDecoder> CreateDecoderAsync(IMail mail, SecurityManager securityManager, CancellationToken cancellationToken = default)
	{
		if (!IsDecoderNeeded(mail))
			return null;
		return await SMimeDecoder.DecodeAsync(mail, securityManager, cancellationToken).ConfigureAwait(false);
	}
}
