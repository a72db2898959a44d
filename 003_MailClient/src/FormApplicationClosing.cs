using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient;

/// <summary>Whether the application may close now: the user is asked when messages wait unsent in an outbox.</summary>
public static class FormApplicationClosing
{
	/// <summary>
	/// Yes when the application may close: at once when the system or the program closes it, else
	/// when no message waits in an outbox or the user agrees to close anyway.
	/// </summary>
	public static DialogResult CanCloseApplication(Form? owner, CloseReason closeReason)
	{
		if (closeReason == CloseReason.WindowsShutDown || closeReason == CloseReason.TaskManagerClosing || closeReason == CloseReason.ApplicationExitCall)
			return DialogResult.Yes;
		var accountManager = Program.AccountManager;
		int unsent = accountManager == null ? 0 : accountManager.AccountsWithFolders.Sum(a => a.GetSpecialFolder(SpecialFolderType.Outbox)?.MailItems.Count ?? 0);
		if (unsent == 0)
			return DialogResult.Yes;
		return MailClient.Common.UI.MessageBox.Show(owner, string.Format(MailClient.Resources.UI.Forms.UnsentMessagesOnClose, unsent), Application.ProductName ?? BrandingUtils.BrandName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
	}
}
