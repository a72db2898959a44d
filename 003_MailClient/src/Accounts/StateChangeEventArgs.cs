namespace MailClient.Accounts;

/// <summary>
/// An account about to go online or offline (or that just did). Handlers of the "changing" event
/// may refuse the change by setting <see cref="AllowChange"/> to false.
/// </summary>
public class StateChangeEventArgs : EventArgs
{
	public StateChangeEventArgs(IAccount account, bool toOnline)
	{
		Account = account;
		ToOnline = toOnline;
	}

	public IAccount Account { get; }

	public bool ToOnline { get; }

	public bool AllowChange { get; set; } = true;
}
