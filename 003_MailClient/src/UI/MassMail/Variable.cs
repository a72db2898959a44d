namespace MailClient.UI.MassMail;

/// <summary>
/// A placeholder that a message can contain and that is replaced by a value for each recipient,
/// such as the recipient's name or today's date. In the text it is written as %Name% or, with a
/// text used when there is no value, %Name|fallback%.
/// </summary>
public class Variable
{
	/// <summary>Starts and ends a placeholder.</summary>
	public const char Delimiter = '%';

	/// <summary>Separates the name from the fallback text.</summary>
	public const char FallbackSeparator = '|';

	private readonly Func<string> displayName;

	private readonly Func<object?, object?, string?> getValue;

	/// <summary>
	/// A variable whose value depends only on the recipient (a contact or an address).
	/// </summary>
	public Variable(string name, Func<string> displayName, VariableCategory category, Func<object?, string?> getValue, VariableType variableType = VariableType.Global)
		: this(name, displayName, category, (recipient, _) => getValue(recipient), variableType)
	{
	}

	/// <summary>
	/// A variable whose value depends on the recipient and on a context object (the message).
	/// </summary>
	public Variable(string name, Func<string> displayName, VariableCategory category, Func<object?, object?, string?> getValue, VariableType variableType = VariableType.Global)
	{
		Name = name;
		this.displayName = displayName;
		Category = category;
		this.getValue = getValue;
		VariableType = variableType;
	}

	/// <summary>The name written in the placeholder.</summary>
	public string Name { get; }

	/// <summary>The name shown in lists.</summary>
	public string DisplayName => displayName();

	public VariableCategory Category { get; }

	public VariableType VariableType { get; }

	/// <summary>Whether the placeholder may carry a fallback text.</summary>
	public bool SupportsFallback { get; set; } = true;

	/// <summary>
	/// The value for a recipient, or null when it has none.
	/// </summary>
	public string? GetValue(object? recipient, object? context = null) => getValue(recipient, context);

	/// <summary>
	/// The placeholder as it is written in a message.
	/// </summary>
	public override string ToString() => Delimiter + Name + Delimiter;
}
