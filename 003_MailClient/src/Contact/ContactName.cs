/*
 * Stores a contact's name as separate parts plus the shown name and other forms, and never changes
 * after construction. Each With method returns a new copy with one part replaced. TryParse builds
 * an instance from free text by removing a known title, a known suffix and the last name, and it
 * keeps the trimmed text as the shown name.
 */
namespace MailClient.Contact;

/// <summary>A contact's name in its parts (vCard N), with the name shown and the other forms of it. Immutable.</summary>
public sealed class ContactName : IEquatable<ContactName>
{
	public ContactName()
		: this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
	{
	}

	/// <summary>
	/// Null parts are stored as empty strings, so no property is ever null, and a With method given
	/// null clears that part.
	/// </summary>
	public ContactName(string? prefix, string? firstName, string? middleName, string? lastName, string? suffix,
		string? displayName, string? nickName, string? initials, string? salutation)
	{
		Prefix = prefix ?? string.Empty;
		FirstName = firstName ?? string.Empty;
		MiddleName = middleName ?? string.Empty;
		LastName = lastName ?? string.Empty;
		Suffix = suffix ?? string.Empty;
		DisplayName = displayName ?? string.Empty;
		NickName = nickName ?? string.Empty;
		Initials = initials ?? string.Empty;
		Salutation = salutation ?? string.Empty;
	}

	public string Prefix { get; }

	public string FirstName { get; }

	public string MiddleName { get; }

	public string LastName { get; }

	public string Suffix { get; }

	/// <summary>The full name as shown (vCard FN).</summary>
	public string DisplayName { get; }

	public string NickName { get; }

	public string Initials { get; }

	public string Salutation { get; }

	/// <summary>The full name made from the parts: prefix, first, middle and last name, suffix.</summary>
	public string ComposeDisplayName()
		=> string.Join(" ", new[] { Prefix, FirstName, MiddleName, LastName, Suffix }.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));

	/// <summary>
	/// The With methods keep DisplayName as it was, so after changing a part, call
	/// WithDefaultDisplayName if the shown name should follow.
	/// </summary>
	public ContactName WithPrefix(string prefix)
		=> new(prefix, FirstName, MiddleName, LastName, Suffix, DisplayName, NickName, Initials, Salutation);

	public ContactName WithSuffix(string suffix)
		=> new(Prefix, FirstName, MiddleName, LastName, suffix, DisplayName, NickName, Initials, Salutation);

	public ContactName WithFirstName(string firstName)
		=> new(Prefix, firstName, MiddleName, LastName, Suffix, DisplayName, NickName, Initials, Salutation);

	public ContactName WithMiddleName(string middleName)
		=> new(Prefix, FirstName, middleName, LastName, Suffix, DisplayName, NickName, Initials, Salutation);

	public ContactName WithLastName(string lastName)
		=> new(Prefix, FirstName, MiddleName, lastName, Suffix, DisplayName, NickName, Initials, Salutation);

	public ContactName WithNickName(string nickName)
		=> new(Prefix, FirstName, MiddleName, LastName, Suffix, DisplayName, nickName, Initials, Salutation);

	public ContactName WithSalutation(string salutation)
		=> new(Prefix, FirstName, MiddleName, LastName, Suffix, DisplayName, NickName, Initials, salutation);

	/// <summary>The name with the display name made from its parts.</summary>
	public ContactName WithDefaultDisplayName()
		=> new(Prefix, FirstName, MiddleName, LastName, Suffix, ComposeDisplayName(), NickName, Initials, Salutation);

	/// <summary>
	/// Words are matched after a trailing dot is trimmed and the word is lowercased, so "Dr." and
	/// "DR" both count as titles.
	/// </summary>
	private static readonly string[] Prefixes = { "mr", "mrs", "ms", "miss", "dr", "prof", "sir", "madam", "mx" };
	private static readonly string[] Suffixes = { "jr", "sr", "ii", "iii", "iv", "phd", "md", "esq" };

	/// <summary>
	/// Splits a full name into its parts: "Last, First Middle" or "[Prefix] First [Middle...] Last [Suffix]".
	/// False for an empty text.
	/// </summary>
	public static bool TryParse(string? text, out ContactName name)
	{
		name = null!;
		if (string.IsNullOrWhiteSpace(text))
			return false;
		string full = text!.Trim();
		string prefix = string.Empty, suffix = string.Empty, first = string.Empty, middle = string.Empty, last = string.Empty;

		// A comma at position 0 does not select the "Last, First" form, so the whole text, comma
		// included, is split on spaces.
		int comma = full.IndexOf(',');
		List<string> words;
		if (comma > 0)
		{
			last = full.Substring(0, comma).Trim();
			words = full.Substring(comma + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}
		else
		{
			words = full.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}

		// The word-count guard means a lone word is never taken as a title or suffix.
		if (words.Count > 1 && Prefixes.Contains(words[0].TrimEnd('.').ToLowerInvariant()))
		{
			prefix = words[0];
			words.RemoveAt(0);
		}
		if (words.Count > 1 && Suffixes.Contains(words[words.Count - 1].TrimEnd('.').ToLowerInvariant()))
		{
			suffix = words[words.Count - 1];
			words.RemoveAt(words.Count - 1);
		}
		// Example: "Dr. First Middle Last Jr." arrives here as First Middle Last, so Last becomes
		// the last name.
		if (comma <= 0 && words.Count > 1)
		{
			last = words[words.Count - 1];
			words.RemoveAt(words.Count - 1);
		}
		// The remaining words give the first and middle names, so with only "Dr. Name", Name
		// becomes the first name and the last name stays empty.
		if (words.Count > 0)
		{
			first = words[0];
			middle = string.Join(" ", words.Skip(1));
		}

		// Nickname, initials and salutation stay empty.
		name = new ContactName(prefix, first, middle, last, suffix, full, string.Empty, string.Empty, string.Empty);
		return true;
	}

	/// <summary>
	/// Compares all nine parts ordinally and case-sensitively.
	/// </summary>
	public bool Equals(ContactName? other)
		=> other is not null && Prefix == other.Prefix && FirstName == other.FirstName && MiddleName == other.MiddleName
		   && LastName == other.LastName && Suffix == other.Suffix && DisplayName == other.DisplayName
		   && NickName == other.NickName && Initials == other.Initials && Salutation == other.Salutation;

	public override bool Equals(object? obj) => Equals(obj as ContactName);

	/// <summary>
	/// Hashes only three of the parts that Equals compares, so equal names always hash equally.
	/// </summary>
	public override int GetHashCode() => (DisplayName + "|" + FirstName + "|" + LastName).GetHashCode();

	/// <summary>
	/// Falls back to the composed name when no shown name is set.
	/// </summary>
	public override string ToString() => string.IsNullOrEmpty(DisplayName) ? ComposeDisplayName() : DisplayName;
}
