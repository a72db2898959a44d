using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Commands;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.Mail.Classification;
using MailClient.UI.Mail.Classification;

using ValueStoredEventArgs = MailClient.Settings.Settings.ValueStoredEventArgs;
namespace MailClient.UI.Controls.Mail;

/// <summary>
/// The construction of the conversation list and the handlers of its menus that its other pieces
/// wire up.
/// </summary>
public partial class controlConversations
{
	/// <summary>
	/// The container that shows this list (set by the container); the actions on the selection
	/// ask it which list is current.
	/// </summary>
	internal controlMessagesContainer? mailBase;

	/// <summary>
	/// Number of views being created; the folder counts are up to date only at zero.
	/// </summary>
	private int creatingViewCount;

	public controlConversations()
	{
		InitializeComponent();
		initView();

		if (ColumnHeaderContextMenuStrip == null)
			ColumnHeaderContextMenuStrip = new ContextMenuStrip();
		AddColumnMenuItems(ColumnHeaderContextMenuStrip);
		avatarMenuItem.Visible = previewMenuItem.Visible = false;

		BehaviourHandler = new ConversationItemBehaviour(this);

		classificationsMenuItem.DropDownOpening += ClassificationsMenuItem_DropDownOpening;
		Program.Settings.ValueStored += this.Settings_ValueStored;
		SystemEvents.LocaleChanged += this.SystemEvents_LocaleChanged;
	}

	/// <summary>
	/// The message detail bound to the list; printing uses its browser.
	/// </summary>
	public override ControlMessageDetail.ControlMessageDetail? BoundMessageDetail
	{
		get => base.BoundMessageDetail;
		set
		{
			base.BoundMessageDetail = value;
			messageDetail = value as ControlMailDetail;
		}
	}

	/// <summary>
	/// Moves the mails of the selection (or of the context menu's rows) to a folder the user
	/// picks.
	/// </summary>
	public void MoveToFolder(bool fromContextMenu) => MoveToFolder(null!, fromContextMenu);

	/// <summary>
	/// Copies the mails of the selection (or of the context menu's rows) to a folder the user
	/// picks.
	/// </summary>
	public void CopyToFolder(bool fromContextMenu) => CopyToFolder(null!, fromContextMenu);

	/// <summary>
	/// Deletes the conversations (all their mails) or the mails.
	/// </summary>
	public void Delete<T>(IEnumerable<T> items, bool permanently, bool noConfirmation) where T : MailClient.Storage.Application.StoredItem
	{
		List<MailItem> mails = items.SelectMany(i => i is MailClient.Storage.Application.Conversation.ConversationItem conversation ? conversation.Messages : i is MailItem mail ? new[] { mail } : Array.Empty<MailItem>()).Distinct().ToList();
		if (mails.Count > 0 && UIUtils.DeleteItemsWithUndo(mails, permanently, noConfirmation, ParentForm) == UIUtils.DeleteItemsResult.ItemsDeleted)
			RunAnimation(MailClient.Resources.UI.Mail.ThisItemHasBeenDeleted, !permanently);
	}

	/// <summary>
	/// Moves the mails to the trash (without asking, as a swipe does).
	/// </summary>
	public void Delete(IEnumerable<MailItem> mails) => Delete(mails, false, true);

	/// <summary>
	/// Flags the mails of both groups together (or clears their flag when all are flagged).
	/// </summary>
	public void FollowUp(IEnumerable<MailItem> mails, IEnumerable<MailItem> otherMails) => FollowUp(mails.Concat(otherMails).ToList(), null);

	protected override void BeforeCreateView()
	{
		creatingViewCount++;
		base.BeforeCreateView();
	}

	protected override void AfterCreateView()
	{
		creatingViewCount--;
		base.AfterCreateView();
	}

	/// <summary>
	/// Releases the collection of unread conversations.
	/// </summary>
	private void CleanUnreadFolder()
	{
		(unreadCollection as IDisposable)?.Dispose();
		unreadCollection = null;
		unreadCount = 0;
	}

	private void Settings_ValueStored(object sender, ValueStoredEventArgs e)
	{
		switch (e.Key)
		{
			case "ShowMailClassificationTabs":
			case "DefaultMailClassificationTabsGmail":
			case "DefaultMailClassificationTabsNonGmail":
			case "DefaultMailClassificationTabsGlobalFolders":
			case "DefaultCustomMailClassificationTabsGmail":
			case "DefaultCustomMailClassificationTabsNonGmail":
			case "DefaultCustomMailClassificationTabsGlobalFolders":
				// Settings can be stored from other threads.
				this.SafeBeginInvoke(() => ClassificationTabsChanged?.Invoke(this, EventArgs.Empty));
				break;
			case "ShowCompleteDate":
			case "ShowAvatarsInMessageList":
			case "ShowNameFromContact":
			case "ConversationsOrderLatestOnTop":
				this.SafeBeginInvoke(() => DataGrid.Invalidate());
				break;
		}
	}

	/// <summary>
	/// Dates are formatted with the current culture, so a change of the system locale needs a
	/// repaint.
	/// </summary>
	private void SystemEvents_LocaleChanged(object sender, EventArgs e)
	{
		this.SafeBeginInvoke(() => DataGrid.Invalidate());
	}

	/// <summary>
	/// Fills the tabs item of the column menu: whether the classification tabs are shown and the
	/// style of their counts.
	/// </summary>
	private void ClassificationsMenuItem_DropDownOpening(object sender, EventArgs e)
	{
		classificationsMenuItem.DropDownItems.Clear();

		var showTabs = new ToolStripMenuItemEx(classificationsMenuItem.Text, null, (s, a) => Program.Settings.ShowMailClassificationTabs = !Program.Settings.ShowMailClassificationTabs)
		{
			Checked = Program.Settings.ShowMailClassificationTabs
		};

		var style = new ToolStripMenuItemEx("Style");
		var badge = new ToolStripMenuItemEx("Badge", null, (s, a) => Program.Settings.MailClassificationTabsCountStyleOptions = MailClassificationTabsCountStyleOptions.Badge);
		var parenthesis = new ToolStripMenuItemEx("Parenthesis", null, (s, a) => Program.Settings.MailClassificationTabsCountStyleOptions = MailClassificationTabsCountStyleOptions.Parenthesis)
		{
			Checked = Program.Settings.MailClassificationTabsCountStyleOptions == MailClassificationTabsCountStyleOptions.Parenthesis
		};
		var dot = new ToolStripMenuItemEx("Dot", null, (s, a) => Program.Settings.MailClassificationTabsCountStyleOptions = MailClassificationTabsCountStyleOptions.Dot)
		{
			Checked = Program.Settings.MailClassificationTabsCountStyleOptions == MailClassificationTabsCountStyleOptions.Dot
		};
		badge.Checked = !parenthesis.Checked && !dot.Checked;
		style.DropDownItems.AddRange(new ToolStripItem[] { badge, parenthesis, dot });
		style.Enabled = showTabs.Checked;

		classificationsMenuItem.DropDownItems.Add(showTabs);
		classificationsMenuItem.DropDownItems.Add(style);
	}

	#region Classification

	/// <summary>
	/// Rebuilds the classification submenu; the classification of the selected mails is checked
	/// when they all share one.
	/// </summary>
	private void menuItem_Context_Classification_DropDownOpening(object sender, EventArgs e)
	{
		if (sender is not ToolStripMenuItem menuItem)
			return;

		menuItem.DropDownItems.ClearAndDispose();

		var mails = GetActionableItems(true).Take(1001).ToList();
		if (mails.Count == 0)
			return;

		// More than 1000 mails count as a mixed selection.
		MailClient.Mail.Classification.MailClassification? classification = mails[0].Classification;
		if (mails.Count > 1000 || mails.Any(m => m.Classification != classification))
			classification = null;

		menuItem.DropDown.SuspendLayout();
		var available = Enum.GetValues(typeof(MailClient.Mail.Classification.MailClassification))
			.Cast<MailClient.Mail.Classification.MailClassification>()
			.Where(c => c != MailClient.Mail.Classification.MailClassification.Unknown)
			.OrderBy(c => c.GetNaturalOrder());
		foreach (var item in available)
		{
			menuItem.DropDownItems.Add(new ToolStripMenuItemEx(item.GetDisplayName())
			{
				Tag = item,
				Checked = classification == item
			});
		}
		menuItem.DropDown.ResumeLayout();
	}

	/// <summary>
	/// Reclassifies the selected mails. Clicking the checked classification does nothing unless
	/// Ctrl is held.
	/// </summary>
	private void menuItem_Context_Classification_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		if (e.ClickedItem is not ToolStripMenuItem menuItem || menuItem.Tag is not MailClient.Mail.Classification.MailClassification mailClassification)
			return;

		var mails = GetActionableItems(true).ToList();
		if (mails.Count == 0)
			return;

		bool ctrlPressed = ModifierKeys.HasFlag(Keys.Control);
		bool shiftPressed = ModifierKeys.HasFlag(Keys.Shift);
		if (menuItem.Checked && !ctrlPressed)
			return;

		if (MailClient.UI.Mail.Classification.CommonOperations.CanReclassifyMessagesFromContextMenu(ParentForm, mailClassification))
		{
			MailClient.UI.Mail.Classification.CommonOperations.ReclassifyMessages(
				ParentForm, null, mails, null, null, mailClassification, ctrlPressed, shiftPressed);
		}
	}

	#endregion

	#region Junk, inbox, archive

	private void menuItem_Context_MoveToJunk_Click(object sender, EventArgs e)
	{
		MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.MoveToJunk);
	}

	private void menuItem_Context_MoveToJunk_MoveToJunk_Click(object sender, EventArgs e)
	{
		MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.MoveToJunk);
	}

	private void menuItem_Context_MoveToJunk_MoveAndBlacklistEmail_Click(object sender, EventArgs e)
	{
		MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistEmail);
	}

	private void menuItem_Context_MoveToJunk_MoveAndBlacklistDomain_Click(object sender, EventArgs e)
	{
		MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistDomain);
	}

	private void menuItem_Context_MoveToInbox_Click(object sender, EventArgs e)
	{
		MoveToInbox(true, MoveOutFromSpamCommand.MoveToInboxType.MoveToInbox);
	}

	private void menuItem_Context_MoveToInbox_MoveToInbox_Click(object sender, EventArgs e)
	{
		MoveToInbox(true, MoveOutFromSpamCommand.MoveToInboxType.MoveToInbox);
	}

	private void menuItem_Context_MoveToInbox_MoveAndRemoveEmail_Click(object sender, EventArgs e)
	{
		MoveToInbox(true, MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveBlacklistedEmail);
	}

	private void menuItem_Context_MoveToInbox_MoveAndRemoveDomain_Click(object sender, EventArgs e)
	{
		MoveToInbox(true, MoveOutFromSpamCommand.MoveToInboxType.MoveToInboxAndRemoveBlacklistedDomain);
	}

	private void menuItem_Context_MoveToArchive_Click(object sender, EventArgs e)
	{
		MoveToArchive(true);
	}

	/// <summary>
	/// Blacklists the sender of the mails (offered in the junk folder, where they already are).
	/// </summary>
	private void menuItem_Context_BlackListSender_Click(object sender, EventArgs e)
	{
		MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistEmail);
	}

	/// <summary>
	/// Blacklists the sender's domain of the mails (offered in the junk folder).
	/// </summary>
	private void menuItem_Context_BlacListSenderDomain_Click(object sender, EventArgs e)
	{
		MoveToJunk(true, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistDomain);
	}

	/// <summary>
	/// Blacklists the senders of the mails of the group (the selection).
	/// </summary>
	private void menuItem_GroupHeader_BlackListSender_Click(object sender, EventArgs e)
	{
		MoveToJunk(false, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistEmail);
	}

	/// <summary>
	/// Blacklists the senders' domains of the mails of the group (the selection).
	/// </summary>
	private void menuItem_GroupHeader_BlackListSenderDomain_Click(object sender, EventArgs e)
	{
		MoveToJunk(false, MoveToSpamCommand.MoveToSpamType.MoveToJunkAndBlacklistDomain);
	}

	#endregion

	/// <summary>The conversation list this control is built on (itself).</summary>
	private controlConversations controlConversationBaseParent => this;

	/// <summary>The focused conversation when it is selected, else the first selected one.</summary>
	public Storage.Application.Conversation.ConversationItem? GetSelectedConversation()
		=> IsFocusedItemSelected && DataGrid.FocusedItem is Storage.Application.Conversation.ConversationItem focused ? focused : SelectedRows.FirstOrDefault();
}
