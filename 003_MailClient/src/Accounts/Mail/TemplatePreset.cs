namespace MailClient.Accounts.Mail;

/// <summary>The templates (by id) used for new messages, replies and forwards from one address.</summary>
public sealed class TemplatePreset
{
	public string? New { get; set; }

	public string? Reply { get; set; }

	public string? Forward { get; set; }
}
