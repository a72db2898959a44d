/*
 * Convert finds today's configuration class by the last segment of the old type name and copies
 * the old member map into a JsonObject. That object is then deserialized into the class, matching
 * property names without regard to case. Member names are mapped to property names by
 * GetPropertyName, and ToJsonValue converts values recursively, so nested configurations become
 * nested objects. A failed deserialization is logged and gives null.
 */
using System.Collections;
using System.Text.Json;
using System.Text.Json.Nodes;
using MailClient.Logging;
using Dto = MailClient.BinaryAccountConfiguration.Dto;

namespace MailClient.Accounts;

/// <summary>
/// Turns an account configuration read from the old binary form into the configuration class of
/// the same name today: its members are matched to the properties by name.
/// </summary>
public class Converter
{
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

	/// <summary>
	/// Holds only concrete classes that implement IAccountConfiguration. When classes share a
	/// simple name, the first one found is kept.
	/// </summary>
	private static readonly Dictionary<string, Type> configurationTypes = typeof(Converter).Assembly.GetTypes()
		.Where(t => typeof(MailClient.IAccountConfiguration).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
		.GroupBy(t => t.Name, StringComparer.Ordinal)
		.ToDictionary(g => g.Key, g => g.First(), StringComparer.Ordinal);

	/// <summary>The configuration today, or null when no class of that name is left or the members do not fit.</summary>
	public MailClient.IAccountConfiguration? Convert(Dto.IAccountConfiguration configuration)
	{
		string typeName = configuration.TypeName;
		// "MailClient.Accounts.ImapAccountConfiguration" gives "ImapAccountConfiguration", and
		// "A.B+Inner" gives "Inner". With no separator, Max is -1, so the whole name is kept.
		string simpleName = typeName.Substring(Math.Max(typeName.LastIndexOf('.'), typeName.LastIndexOf('+')) + 1);
		if (!configurationTypes.TryGetValue(simpleName, out Type? type))
			return null;

		try
		{
			return (MailClient.IAccountConfiguration?)ToJson(configuration).Deserialize(type, options);
		}
		catch (Exception ex) when (ex is JsonException || ex is NotSupportedException || ex is InvalidOperationException || ex is ArgumentException)
		{
			Log.WriteLine($"The old configuration of type {typeName} cannot be converted ({ex.Message})");
			return null;
		}
	}

	/// <summary>
	/// The property a serialized member stands for: "&lt;Name&gt;k__BackingField" and "_name",
	/// "m_name" or "name" fields give "Name".
	/// </summary>
	public static string GetPropertyName(string memberName)
	{
		string name = memberName;
		int end = name.IndexOf(">k__BackingField", StringComparison.Ordinal);
		// "<Host>k__BackingField" has end 5, so Substring(1, 4) gives "Host". "m_port" becomes
		// "port", then "Port".
		if (name.StartsWith("<", StringComparison.Ordinal) && end > 0)
			name = name.Substring(1, end - 1);
		else if (name.StartsWith("m_", StringComparison.Ordinal))
			name = name.Substring(2);
		name = name.TrimStart('_');
		// A name made only of underscores trims to empty, so the member name is returned
		// unchanged.
		return name.Length == 0 ? memberName : char.ToUpperInvariant(name[0]) + name.Substring(1);
	}

	private static JsonObject ToJson(Dto.IAccountConfiguration configuration)
	{
		var json = new JsonObject();
		foreach (KeyValuePair<string, object?> member in configuration.Members)
		{
			string name = GetPropertyName(member.Key);
			// When two members map to one property, such as "_host" and "<Host>k__BackingField",
			// the first in member order wins.
			if (!json.ContainsKey(name))
				json[name] = ToJsonValue(member.Value);
		}
		return json;
	}

	private static JsonNode? ToJsonValue(object? value)
	{
		switch (value)
		{
			case null:
				return null;
			case Dto.IAccountConfiguration nested:
				return ToJson(nested);
			case bool flag:
				return JsonValue.Create(flag);
			case string or char:
				return JsonValue.Create(value.ToString());
			case Enum:
				// Enums are written as their numeric value.
				return JsonValue.Create(System.Convert.ToInt64(value, System.Globalization.CultureInfo.InvariantCulture));
			case byte[] bytes:
				return JsonValue.Create(System.Convert.ToBase64String(bytes));
			case Guid or DateTime or DateTimeOffset or TimeSpan or Uri or Version:
				// DateTime and DateTimeOffset use the round-trip "o" format.
				return JsonValue.Create(value is DateTime dt ? dt.ToString("o") : value is DateTimeOffset dto ? dto.ToString("o") : value.ToString());
			// This case comes before IEnumerable because a dictionary is also enumerable. Strings
			// and byte arrays are caught earlier for the same reason.
			case IDictionary dictionary:
				var map = new JsonObject();
				foreach (DictionaryEntry entry in dictionary)
					map[System.Convert.ToString(entry.Key, System.Globalization.CultureInfo.InvariantCulture) ?? string.Empty] = ToJsonValue(entry.Value);
				return map;
			case IEnumerable sequence:
				var array = new JsonArray();
				foreach (object? item in sequence)
					array.Add(ToJsonValue(item));
				return array;
			default:
				// Other primitives, such as int 25, become decimal numbers, and any other value is
				// dropped as null.
				return value.GetType().IsPrimitive || value is decimal
					? JsonValue.Create(System.Convert.ToDecimal(value, System.Globalization.CultureInfo.InvariantCulture))
					: null;
		}
	}
}
