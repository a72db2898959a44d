using MailClient.Contact;

namespace MailClient.Storage.Application.Contact;

/// <summary>
/// Who may see a contact (its vCard CLASS).
/// </summary>
public class ContactClass
{
	public static readonly ContactClass None = new ContactClass(StandardContactClass.None);

	public ContactClass(StandardContactClass contactClass)
	{
		Class = contactClass;
	}

	public ContactClass(string customClass)
		: this(StandardContactClass.Undefined)
	{
		CustomClass = customClass;
	}

	public StandardContactClass Class { get; }

	/// <summary>The name of a class that is not a standard one (X-...), or empty.</summary>
	public string CustomClass { get; } = string.Empty;

	public override bool Equals(object? obj) => obj is ContactClass other && other.Class == Class;

	public override int GetHashCode() => Class.GetHashCode();

	public override string ToString() => Class.ToString().ToUpperInvariant();
}
