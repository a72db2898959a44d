using System.Collections;

namespace MailClient.Mail;

/// <summary>
/// The header fields of a message in their order. A field may occur more than once; looking a
/// name up (case-insensitively) gives its first value, setting one replaces all of its values.
/// Values are kept as they appear in the message (RFC 2047 encoded words included).
/// </summary>
public class MailHeaderDictionary : IEnumerable<KeyValuePair<string, string>>
{
	private readonly List<KeyValuePair<string, string>> fields = new();

	public MailHeaderDictionary()
	{
	}

	public MailHeaderDictionary(IEnumerable<KeyValuePair<string, string>> fields)
	{
		this.fields.AddRange(fields);
	}

	public int Count => fields.Count;

	/// <summary>The first value of the field; null when absent. Setting replaces every value (null removes the field).</summary>
	public string? this[string name]
	{
		get => TryGetValue(name, out var value) ? value : null;
		set
		{
			int index = fields.FindIndex(f => IsName(f, name));
			Remove(name);
			if (value != null)
				fields.Insert(index < 0 ? fields.Count : Math.Min(index, fields.Count), new KeyValuePair<string, string>(name, value));
		}
	}

	/// <summary>Adds one more occurrence of the field at the end.</summary>
	public void Add(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));

	public bool Remove(string name) => fields.RemoveAll(f => IsName(f, name)) > 0;

	public bool ContainsKey(string name) => fields.Exists(f => IsName(f, name));

	public bool TryGetValue(string name, out string value)
	{
		foreach (var field in fields)
		{
			if (IsName(field, name))
			{
				value = field.Value;
				return true;
			}
		}
		value = null!;
		return false;
	}

	/// <summary>Every value of the field, in order.</summary>
	public string[] GetValues(string name) => fields.Where(f => IsName(f, name)).Select(f => f.Value).ToArray();

	public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => fields.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	private static bool IsName(KeyValuePair<string, string> field, string name)
		=> string.Equals(field.Key, name, StringComparison.OrdinalIgnoreCase);

	/// <summary>Decodes the RFC 2047 encoded words of a header value; unfolds it too.</summary>
	public static string DecodeRfc2047Value(string? value)
	{
		if (string.IsNullOrEmpty(value))
			return string.Empty;
		string unfolded = value!.Replace("\r\n", string.Empty).Replace("\n", string.Empty);
		return MimeKit.Utils.Rfc2047.DecodeText(System.Text.Encoding.UTF8.GetBytes(unfolded));
	}

	/// <summary>Encodes a header value with RFC 2047 encoded words where it is not plain ASCII.</summary>
	public static string EncodeRfc2047Value(string? value)
	{
		if (string.IsNullOrEmpty(value))
			return string.Empty;
		return value!.All(c => c < 128) ? value : System.Text.Encoding.ASCII.GetString(MimeKit.Utils.Rfc2047.EncodeText(System.Text.Encoding.UTF8, value));
	}
}
