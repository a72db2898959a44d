namespace MailClient.Updates;

/// <summary>
/// The members of the null update manager that the interface asks for besides those of its main
/// part: an event that is never set, no update address and no personal string.
/// </summary>
public partial class NullUpdateManager
{
	public ManualResetEvent UpdateFinishedEvent { get; } = new ManualResetEvent(false);

	public string UpdateUrl
	{
		get => string.Empty;
		set
		{
		}
	}

	public string GeneratePersonalString(bool skipFieldsFromDb = false)
	{
		return string.Empty;
	}
}
