using MailClient.Streams;

namespace MailClient.Avatar;

/// <summary>Turns a downloaded picture into an avatar: a square PNG of the avatar's size.</summary>
public interface IImageHandler
{
	/// <summary>Whether a picture of this format and size is to be refused (e.g. a provider's placeholder).</summary>
	delegate bool IgnoreImageDelegate(ImageInfo info);

	/// <summary>
	/// Rewrites the picture in the stream as a square PNG of at most <paramref name="avatarSize"/> (a square PNG of at
	/// most <paramref name="maxAvatarSize"/> is kept as it is); false when it cannot be read or is refused.
	/// </summary>
	bool TryTranscodeAvatarAsPngOfOptimalSize(ScatteredMemoryStream sms, int avatarSize, int maxAvatarSize, string email, out ImageInfo info,
		IgnoreImageDelegate? shouldIgnore = null);
}
