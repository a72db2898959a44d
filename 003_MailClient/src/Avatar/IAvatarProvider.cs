using MailClient.Streams;

namespace MailClient.Avatar;

/// <summary>A source of avatar pictures on the web for e-mail addresses.</summary>
public interface IAvatarProvider
{
	/// <summary>The picture for the address as a stream at its start (PNG, or another format GDI+ reads); null when the source has none.</summary>
	Task<ScatteredMemoryStream?> TryFindAvatarAsync(string email, CancellationToken cancellationToken);
}
