namespace MailClient.Security;

/// <summary>
/// The master password changed: what was encrypted with <see cref="OldMasterPassword"/> (or the
/// default key when it is null) must be encrypted again with the manager's new key.
/// </summary>
public class MasterPasswordChangedEventArgs : EventArgs
{
	/// <summary>A change that concerns no password (e.g. whether starting asks for it).</summary>
	public MasterPasswordChangedEventArgs()
	{
	}

	public MasterPasswordChangedEventArgs(IMasterPasswordManager manager, string? oldMasterPassword)
	{
		Manager = manager;
		OldMasterPassword = oldMasterPassword;
	}

	public IMasterPasswordManager? Manager { get; }

	public string? OldMasterPassword { get; }

	public MasterPasswordChange ChangeType { get; set; }
}
