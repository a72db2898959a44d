using MailClient.Accounts;

namespace MailClient.IM;

/// <summary>An offered file that the user accepted: the account to receive it, where to save it, and the offer.</summary>
public class IncomingFileAcceptedEventArgs : EventArgs
{
	public IncomingFileAcceptedEventArgs(IIMAccount account, string path, object data)
	{
		Account = account;
		Path = path;
		Data = data;
	}

	/// <summary>The chat account that received the offer.</summary>
	public IIMAccount Account { get; }

	/// <summary>Where the file is saved.</summary>
	public string Path { get; }

	/// <summary>The protocol's own data of the offer.</summary>
	public object Data { get; }
}
