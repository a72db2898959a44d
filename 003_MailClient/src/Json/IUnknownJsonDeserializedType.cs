namespace MailClient.Json;

/// <summary>
/// An object read from JSON whose type was not recognised; it keeps the type name it was stored
/// under, so writing it again keeps that name.
/// </summary>
public interface IUnknownJsonDeserializedType
{
	string OriginalTypeName { get; set; }
}
