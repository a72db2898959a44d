namespace MailClient.Accounts.Mail;

/// <summary>The signatures (ids of snippets) used for new messages, replies and forwards from one address.</summary>
public sealed class SignaturePreset
{
	public string? New { get; set; }

	public string? Reply { get; set; }

	public string? Forward { get; set; }

	public SignaturePosition Position { get; set; }
}
