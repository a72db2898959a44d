namespace MailClient.Protocols.Jabber;

/// <summary>How an in-band account registration went (see JabberRegistrator).</summary>
public enum RegistrationStatus
{
	/// <summary>The server sent its registration form (data: the RegistrationForm).</summary>
	ShowRegistrationForm,
	/// <summary>The account was made.</summary>
	CreatedAccount,
	/// <summary>No connection could be made (data: why).</summary>
	EstablishingConnectionFailed,
	/// <summary>The server's name could not be resolved.</summary>
	InvalidHost,
	/// <summary>The server does not register accounts, or refused the form.</summary>
	RegistrationFailed,
	/// <summary>The server reported an error (data: its text).</summary>
	RegistrationFailedServerError,
}
