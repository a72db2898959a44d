namespace MailClient.UI.Forms;

/// <summary>
/// Rules were added, changed or removed.
/// </summary>
public class RuleEventArgs : EventArgs
{
	public RuleEventArgs(IEnumerable<IRule> rules)
	{
		Rules = rules.ToList();
	}

	public IReadOnlyList<IRule> Rules { get; }
}
