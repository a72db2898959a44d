namespace MailClient.UI.Rules;

/// <summary>
/// What a rule made from a message takes from it, for the rule wizard: the sender, the subject,
/// whether to ask for the folder the messages go to, and which steps of the wizard to skip.
/// </summary>
public class MailRule
{
	/// <param name="quickRule">The rule is made at once (after the folder is chosen, when asked)
	/// instead of being opened in the wizard for editing.</param>
	public MailRule(bool quickRule)
	{
		QuickRule = quickRule;
	}

	/// <summary>The rule is made at once rather than edited in the wizard.</summary>
	public bool QuickRule { get; }

	/// <summary>The rule matches messages from the message's sender.</summary>
	public bool UseFrom { get; set; }

	/// <summary>The rule matches messages with the message's subject.</summary>
	public bool UseSubject { get; set; }

	/// <summary>The user is asked for the folder the matching messages are moved to.</summary>
	public bool AskForFolder { get; set; }

	/// <summary>The wizard starts past the page of conditions.</summary>
	public bool SkipConditions { get; set; }

	/// <summary>The wizard starts past the page of exceptions.</summary>
	public bool SkipExceptions { get; set; }

	/// <summary>The sender's address the rule matches (filled from the message).</summary>
	public string FromAddress { get; set; }

	/// <summary>The subject the rule matches (filled from the message).</summary>
	public string Subject { get; set; }
}
