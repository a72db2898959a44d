namespace MailClient.Protocols;

public enum UIResult
{
	Cancel,
	Error,
	None,
	Ok,
}
