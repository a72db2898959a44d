namespace MailClient.Contact;

/// <summary>A public key or certificate of a contact (vCard KEY): its content with its media type, or where to get it.</summary>
public sealed class ContactKey : IEquatable<ContactKey>
{
	public ContactKey(byte[]? content, string? mediaType, Uri? address = null)
	{
		Content = content;
		MediaType = mediaType;
		Address = address;
	}

	public byte[]? Content { get; }

	/// <summary>E.g. application/pkcs7-mime or application/pgp-keys.</summary>
	public string? MediaType { get; }

	/// <summary>Where the key can be fetched, for a key given by reference.</summary>
	public Uri? Address { get; }

	public bool Equals(ContactKey? other)
		=> other is not null && MediaType == other.MediaType && Address == other.Address
		   && (Content == other.Content || (Content != null && other.Content != null && Content.SequenceEqual(other.Content)));

	public override bool Equals(object? obj) => Equals(obj as ContactKey);

	public override int GetHashCode() => Content != null && Content.Length > 0 ? Content.Length ^ Content[0] : Address?.GetHashCode() ?? 0;
}
