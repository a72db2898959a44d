namespace MailClient.Storage.Application.IM;

/// <summary>
/// Tells that chat history was deleted: all of it, or that of one chat id.
/// </summary>
public class IMHistoryDeletedEventArgs : EventArgs
{
	public IMHistoryDeletedEventArgs()
	{
		All = true;
	}

	public IMHistoryDeletedEventArgs(string uin)
	{
		Uin = uin;
	}

	public bool All { get; }

	public string? Uin { get; }
}
