namespace MailClient.UI.MassMail;

/// <summary>
/// A group of variables (dates, contact, address, ...) with its shown name.
/// </summary>
public class VariableCategory
{
	private readonly Func<string> displayName;

	public VariableCategory(Func<string> displayName)
	{
		this.displayName = displayName;
	}

	/// <summary>The shown name, read when asked for so that it follows the UI language.</summary>
	public string DisplayName => displayName();

	public override string ToString() => DisplayName;
}
