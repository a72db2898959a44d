namespace MailClient.DbBackup;

/// <summary>
/// A failure the backup tool anticipates (missing folder, cancelled by the user, ...); the tool
/// exits with its result code instead of reporting a crash.
/// </summary>
public class ExpectedException : Exception
{
	public ExpectedException(string message, ResultCode? resultCode = null)
		: base(message)
	{
		ResultCode = resultCode;
	}

	public ExpectedException(string message, Exception innerException, ResultCode? resultCode = null)
		: base(message, innerException)
	{
		ResultCode = resultCode;
	}

	/// <summary>
	/// The exit code of the tool for this failure; null stands for GeneralError.
	/// </summary>
	public ResultCode? ResultCode { get; }
}
