namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The kinds of data an account provides, as tested by the folder trees.
/// </summary>
[Flags]
public enum ZaltaVexAccountType
{
	None = 0,
	Calendar = 1,
	Contacts = 2,
}
