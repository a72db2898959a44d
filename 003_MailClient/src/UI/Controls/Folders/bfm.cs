using MailClient.Accounts;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The state shared by the team channel lookups of the chat folder tree: the account searched.
/// </summary>
public struct bfm
{
	public IAccountWithFolder account;
}
