using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace MailClient.Json;

/// <summary>
/// Reads and writes objects of several classes derived from T as {"Type": "type name", "Value": {...}};
/// the derived class picks the metadata for a type name. A name it does not know is read as its
/// unknown type, which keeps the name for the next write.
/// </summary>
public abstract class JsonObjectWithTypeConverter<T> : JsonConverter<T>
	where T : class
{
	private const string TypePropertyName = "Type";
	private const string ValuePropertyName = "Value";

	/// <summary>The type an object of an unrecognised type name is read as.</summary>
	protected abstract Type UnknownType { get; }

	/// <summary>The metadata to read or write an object stored under the type name.</summary>
	protected abstract JsonTypeInfo GetTypeInfo(string typeName, JsonSerializerOptions options);

	public override T? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		if (reader.TokenType == JsonTokenType.Null)
			return null;

		using JsonDocument document = JsonDocument.ParseValue(ref reader);
		JsonElement root = document.RootElement;
		if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty(TypePropertyName, out JsonElement typeElement))
			throw new JsonException("The object has no type name.");

		string typeName = typeElement.GetString() ?? string.Empty;
		JsonTypeInfo typeInfo = GetTypeInfo(typeName, options);
		object? value = root.TryGetProperty(ValuePropertyName, out JsonElement valueElement)
			? valueElement.Deserialize(typeInfo)
			: null;
		if (value is IUnknownJsonDeserializedType unknown && typeInfo.Type == UnknownType)
			unknown.OriginalTypeName = typeName;
		return (T?)value;
	}

	public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
	{
		string typeName = value is IUnknownJsonDeserializedType unknown
			? unknown.OriginalTypeName
			: value.GetType().AssemblyQualifiedName ?? value.GetType().FullName ?? value.GetType().Name;
		JsonTypeInfo typeInfo = GetTypeInfo(typeName, options);

		writer.WriteStartObject();
		writer.WriteString(TypePropertyName, typeName);
		writer.WritePropertyName(ValuePropertyName);
		JsonSerializer.Serialize(writer, value, typeInfo);
		writer.WriteEndObject();
	}
}
