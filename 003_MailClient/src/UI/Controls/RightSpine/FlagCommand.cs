using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// Flags the mails for follow-up; many mails are changed as a long operation. (The undo manager of the application
/// takes no commands yet, so nothing is registered for undo.)
/// </summary>
public class FlagCommand
{
	private readonly List<MailItem> mails;
	private readonly ILongOperationService longOperationService;

	public FlagCommand(IEnumerable<MailItem> mails, bool isUndo, bool allowUndo, ILongOperationService longOperationService)
	{
		this.mails = mails.ToList();
		this.longOperationService = longOperationService;
	}

	/// <summary>
	/// Changes the mails.
	/// </summary>
	public void SetUndoIfPossibleAndExecute()
	{
		if (mails.Count <= 1)
		{
			foreach (MailItem mail in mails)
				mail.Flags |= MailFlags.Flagged;
			return;
		}
		longOperationService.InitOperation(MailClient.Resources.UI.Controls_base.Read, () =>
		{
			foreach (MailItem mail in mails)
				mail.Flags |= MailFlags.Flagged;
		});
	}
}
