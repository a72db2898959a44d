namespace MailClient;

/// <summary>What the user chose in the error report form.</summary>
public class ErrorFormResult
{
	public ErrorFormResult(bool sendError, string email, string description, bool restart)
	{
		SendError = sendError;
		Email = email;
		Description = description;
		Restart = restart;
	}

	/// <summary>Whether the report is to be sent.</summary>
	public bool SendError { get; }

	/// <summary>The address the user gave for an answer.</summary>
	public string Email { get; }

	/// <summary>What the user wrote about what happened.</summary>
	public string Description { get; }

	/// <summary>Whether the application is to be started again.</summary>
	public bool Restart { get; }
}
