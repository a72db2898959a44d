namespace MailClient.UI.MassMail;

/// <summary>
/// The variables a platform offers, with their categories.
/// </summary>
public abstract class VariableContainer
{
	public abstract IEnumerable<Variable> AllVariables { get; }

	public abstract IEnumerable<VariableCategory> AllCategories { get; }

	/// <summary>The variables whose value differs per recipient.</summary>
	public abstract IEnumerable<Variable> RecipientSpecificVariables { get; }

	/// <summary>
	/// The variable of the given name (case is ignored), or null.
	/// </summary>
	public Variable? Find(string name)
	{
		return AllVariables.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
	}
}
