namespace MailClient.Authentication;

public enum ASWebAuthenticationSessionError
{
	CanceledLogin,
}
