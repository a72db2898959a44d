using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace MailClient;

/// <summary>
/// The JSON metadata of the account configuration types (a source-generated serializer context).
/// </summary>
public interface IAccountJsonSerializerContext
{
	JsonSerializerOptions Options { get; }

	JsonTypeInfo? GetTypeInfo(Type type);
}
