using MailClient.Storage.Application.Mail;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.UI.Forms;
using MailActionType = MailClient.UI.Mail.CommonOperations.MailActionType;

namespace MailClient.UI.Controls;

/// <summary>
/// The flat mail list's non-generic base: a list whose rows are mails (each row is its own
/// sub-item), with the mail actions of its menus.
/// </summary>
public class controlMessagesNonGenericParent : controlCategorizableItemListWithSubItem<MailItem, MailItem>
{
	public controlMessagesNonGenericParent()
	{
		ColumnHeaderContextMenuStrip = new ContextMenuStrip();
		ColumnHeaderContextMenuStrip.Opening += menuColumns_Opening;
		AddColumnMenuItems(ColumnHeaderContextMenuStrip);
	}

	/// <summary>
	/// Prepares the column header menu when it opens: its column items show which columns are
	/// shown (an item's Tag holds its column's name).
	/// </summary>
	protected virtual void menuColumns_Opening(object sender, CancelEventArgs e)
	{
		if (sender is not ToolStrip menu)
			return;
		foreach (ToolStripMenuItem item in menu.Items.OfType<ToolStripMenuItem>())
		{
			if (item.Tag is string columnName)
				item.Checked = DataGrid.Columns.Cast<MailClient.Common.UI.Controls.ControlDataGrid.DataGridColumn>().Any(c => c.Name == columnName);
		}
	}

	/// <summary>
	/// The mails an action applies to, or null when there are none.
	/// </summary>
	protected List<MailItem>? GetSelectedMessagesList(bool fromContextMenu)
	{
		List<MailItem> mails = GetActionableItems(fromContextMenu).ToList();
		return mails.Count == 0 ? null : mails;
	}

	/// <summary>
	/// Hides the selected mails until the time (a null time brings snoozed mails back).
	/// </summary>
	public void Snooze(DateTime? time)
	{
		List<MailItem>? mails = GetSelectedMessagesList(true);
		if (mails == null)
			return;
		foreach (MailItem mail in mails)
		{
			mail.ShowAfterDate = time ?? DateTime.MinValue;
			mail.Save();
		}
		if (time.HasValue)
			RunAnimation(MailClient.Resources.UI.Controls_base.MailSnoozed, false);
	}

	/// <summary>
	/// Replies to, forwards, ... the mails an action applies to, with the template and signature
	/// given (or the defaults); additionalParameters are the action's extra parameters (e.g. the
	/// quick text to answer with).
	/// </summary>
	public Task<List<formSendMail>> PerformMailAction(bool context, MailActionType forwardReplyType, Template template = null, Snippet signature = null, bool restore = true, params object[] additionalParameters)
	{
		List<MailItem> mails = GetActionableItems(context).ToList();
		if (mails.Count == 0)
			return Task.FromResult(new List<formSendMail>());
		return MailClient.UI.Mail.CommonOperations.PerformMailActionAsync(mails, forwardReplyType, ParentForm, template, signature, restore, additionalParameters);
	}
}
