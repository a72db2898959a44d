namespace MailClient;

/// <summary>An account kept in a data file of its own.</summary>
public class DataFileAccount
{
	/// <summary>Whether the data file could not be opened.</summary>
	public bool FailedToOpen { get; set; }
}
