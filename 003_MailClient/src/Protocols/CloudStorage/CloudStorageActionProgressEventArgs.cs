namespace MailClient.Protocols.CloudStorage;

/// <summary>How far a cloud storage action got, in percent.</summary>
public class CloudStorageActionProgressEventArgs : EventArgs
{
	public CloudStorageActionProgressEventArgs(byte percentCompleted)
	{
		PercentCompleted = percentCompleted;
	}

	public byte PercentCompleted { get; }
}
