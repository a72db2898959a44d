namespace MailClient.UI.Forms;

/// <summary>
/// Rules were added, changed or removed.
/// </summary>
public class RuleEventArgs : EventArgs
{
	/// <summary>Rules changed without saying which (the handlers read the rules again).</summary>
	public RuleEventArgs()
		: this(Enumerable.Empty<IRule>())
	{
	}

	public RuleEventArgs(IEnumerable<IRule> rules)
	{
		Rules = (rules ?? Enumerable.Empty<IRule>()).ToList();
	}

	/// <summary>The rules concerned; empty when the sender did not say.</summary>
	public IReadOnlyList<IRule> Rules { get; }
}
