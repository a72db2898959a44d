/*
 * Recomputes the enabled, visible, checked and text state of the main form's toolbar buttons and
 * menu items from the active view control and its selection. Layout is suspended for the whole
 * pass and resumed at the end. First a baseline is set from whether anything is selected. Then the
 * mail, event, task or contact selection is scanned, stopping at 1000 items, to gather read-only,
 * flag, attachment and note state. Grouped assignments then apply that state, and the chat view
 * gets its own block driven by the selected IM account, message and channel. Several controls are
 * assigned more than once, so statement order decides the final value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ControlToolStrip = MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Protocols.Jabber;
using MailClient.Storage;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Mail;
using MailClient.UI.Controls;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.ToolStripButtons;

namespace MailClient.UI.Forms
{
	[AppContextForm]
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
	{
		/// <summary>
		/// Reads only the current view and selection and writes control state, so calling it
		/// repeatedly yields the same result for the same selection.
		/// </summary>
		private void updateButtonsEnabledState()
		{
			// Maps a bool straight to Always or Never; no other visibility level is produced here.
			ControlToolStrip.ToolStripItemVisibility GetVisibility(bool visible) => visible ? ControlToolStrip.ToolStripItemVisibility.Always : ControlToolStrip.ToolStripItemVisibility.Never;

			// Suspended so the many property changes below don't each trigger a relayout; paired
			// with ResumeLayout at the end.
			this.SuspendLayout();

			// False when the active view is null or doesn't implement IItemsViewControl, which
			// disables most selection-driven controls.
			bool anyItemSelected = activeViewControl is IItemsViewControl curViewWithItems && curViewWithItems.IsAnyItemSelected();
			bool canPrintAll = activeViewControl is IItemsViewControl curViewWithItems2 && curViewWithItems2.CanPrintAll();

			bool isItemFlagged = false;
			bool isReadOnly = false;
			// Accumulated with OR over the scanned messages (any has an attachment), so it starts
			// false.
			bool requirementsSatisfied1 = false;
			// Accumulated with AND (all have attachments), so it starts true; outside the mail
			// view it stays true, which keeps Snooze disabled.
			bool requirementsSatisfied2 = true;
			// Stays true for views other than event, task and contact, so tagging there depends
			// only on selection and write access.
			bool requirementsSatisfied3 = true;

			#region Update Mark toolbar item and menu subitems

			// Baseline only: most of these are overwritten further down, e.g. Resend, Snooze, the
			// write-access group and DeleteChatMessage in the chat view.
			stripButton_Delete.Enabled = stripButton_MoveToFolder.Enabled
				= stripButton_CopyToFolder.Enabled = stripButton_Tag.Enabled
				= stripButton_Reply.Enabled = stripButton_ReplyAll.Enabled
				= stripButton_MoveToInbox.Enabled = stripButton_MoveToJunk.Enabled
				= stripButton_Forward.Enabled = stripButton_ForwardAsAttachment.Enabled
				= stripButton_ForwardAsOriginal.Enabled = stripButton_Edit.Enabled
				= stripButton_Snooze.Enabled = stripButton_Resend.Enabled
				= stripButton_WatchForReply.Enabled = stripButton_EditNote.Enabled
				= stripButton_MarkAsCompleted.Enabled = stripButton_FollowUp.Enabled
				= stripButton_MarkAsRead.Enabled = stripButton_MarkAsUnread.Enabled
				= stripButton_CreateTaskFromMessage.Enabled = stripButton_CreateEventFromMessage.Enabled
				= stripButton_DeleteChatMessage.Enabled = anyItemSelected;

			if (activeViewControl is ControlMainViewMail mail)
			{
				bool anySeen = false, anyUnseen = false;
				int itemCount = 0;
				bool anyContainsNote = false;

				// Example: three writable messages, two with attachments: requirementsSatisfied1
				// ends true and requirementsSatisfied2 false, so Resend and Snooze end up enabled.
				foreach (var item in mail.SelectedMessagesLimited)
				{
					itemCount++;

					bool hasAttachment = item.Flags.HasFlag(MailFlags.Attachments);
					if (item.Flags.HasFlag(MailFlags.SeenBit))
					{
						anySeen = true;
					}
					else
					{
						anyUnseen = true;
					}
					// These accumulators only ever turn on, so one read-only folder or flagged
					// message is enough to set them.
					isReadOnly |= item.Folder.IsReadOnly;
					isItemFlagged |= item.Flagged;
					requirementsSatisfied1 |= hasAttachment;
					requirementsSatisfied2 &= hasAttachment;
					anyContainsNote |= item.Flags.HasFlag(MailFlags.MarkedForVerification);

					// we have enough information to judge what we need to
					if (isItemFlagged == true && requirementsSatisfied1 == true && requirementsSatisfied2 == false && anyContainsNote == true && isReadOnly == true)
						break;
					// At the 1000th item the scan gives up and assumes a mixed selection, so both
					// mark-read items and Snooze remain available.
					if (itemCount == 1000) // we don't want to iterate through too many items if too many are selected
					{
						anySeen = anyUnseen = true;
						requirementsSatisfied2 = false;
						break;
					}
				}

				// The button text is only rewritten while the button is shown always and not
				// placed in the disabled position, or when it has no text yet.
				if ((((ControlToolStrip.ToolStripItem)stripButton_EditNote).Visibility == ControlToolStrip.ToolStripItemVisibility.Always &&
					 ((ControlToolStrip.ToolStripItem)stripButton_EditNote).Position != ControlToolStrip.ToolStripItemPosition.Disabled) ||
					stripButton_EditNote.Text.IsNullOrEmpty())
					stripButton_EditNote.Text = anyContainsNote ? Resources.UI.Controls_base.EditNote : Resources.UI.Controls_base.AddNote;

				// The menu item text is updated regardless of the toolbar button's placement.
				menuItem_Actions_EditNote.Text = anyContainsNote ? Resources.UI.Controls_base.EditNote : Resources.UI.Controls_base.AddNote;

				// Overrides the baseline: Resend needs at least one scanned message with
				// attachments.
				stripButton_Resend.Enabled = requirementsSatisfied1;
				menuItem_Actions_Resend.Visible = menuItem_Forward_Resend.Visible = requirementsSatisfied1;
				// Example: all selected messages seen gives anyUnseen false, so Mark as read is
				// disabled while Mark as unread stays enabled.
				menuItem_Actions_MarkAsRead.Enabled = menuItem_Mark_MarkAsRead.Enabled = (anyItemSelected && !isReadOnly) && anyUnseen;
				menuItem_Actions_MarkAsUnread.Enabled = menuItem_Mark_MarkAsUnread.Enabled = (anyItemSelected && !isReadOnly) && anySeen;
			}
			else
			{
				// Non-mail views get the flagged state from getFlaggedState; the second result is
				// not needed here.
				getFlaggedState(out isItemFlagged, out _);
				if (activeViewControl is ControlMainViewEvent eventControl)
				{
					int itemCount = 0;
					bool tooMany = false;
					// Collects each distinct scheduling account among the selected events so their
					// unsupported fields can be checked once.
					var schedulingAccounts = new HashSet<ISchedulingAccount>();
					foreach (var item in eventControl.SelectedItems)
					{
						itemCount++;
						if (item.Folder.Account is ISchedulingAccount schedulingAccount && !schedulingAccounts.Contains(schedulingAccount))
						{
							schedulingAccounts.Add(schedulingAccount);
						}
						isReadOnly |= item.Folder.IsReadOnly;

						if (itemCount == 1000) // we don't want to iterate through too many items if too many are selected
						{
							tooMany = true;
							break;
						}
					}
					// Tagging events is allowed only when fewer than 1000 were selected and no
					// involved account marks Recurrence as unsupported.
					requirementsSatisfied3 = !tooMany && !schedulingAccounts.Any(a => a.UnsupportedEventFields.HasFlag(MailClient.Schedule.Event.UnsupportedFields.Recurrence));

				}
				else if (activeViewControl is ControlMainViewTask taskControl)
				{
					int itemCount = 0;
					bool tooMany = false;
					var schedulingAccounts = new HashSet<ISchedulingAccount>();
					// OfType skips any selected grid rows that aren't TaskItem.
					foreach (var item in taskControl.DataGrid.SelectedItems.OfType<TaskItem>())
					{
						itemCount++;
						if (item.Folder.Account is ISchedulingAccount schedulingAccount && !schedulingAccounts.Contains(schedulingAccount))
						{
							schedulingAccounts.Add(schedulingAccount);
						}
						isReadOnly |= item.Folder.IsReadOnly;

						if (itemCount == 1000) // we don't want to iterate through too many items if too many are selected
						{
							tooMany = true;
							break;
						}
					}
					// Same rule as for events, but using the accounts' unsupported task fields.
					requirementsSatisfied3 = !tooMany && !schedulingAccounts.Any(a => a.UnsupportedTaskFields.HasFlag(MailClient.Schedule.Task.UnsupportedFields.Recurrence));
				}
				else if (activeViewControl is ControlMainViewContact contactControl)
				{
					int itemCount = 0;
					bool tooMany = false;
					HashSet<IContactAccount> pimAccounts = [];
					foreach (var item in contactControl.DataGrid.SelectedItems.OfType<ContactItem>())
					{
						itemCount++;
						if (item.Folder.Account is IContactAccount pimAccount && !pimAccounts.Contains(pimAccount))
						{
							pimAccounts.Add(pimAccount);
						}
						// Contacts in a GAL folder are treated as read-only even when the folder
						// itself isn't marked so.
						if (item.Folder.Flags.HasFlag(FolderFlags.GAL))
						{
							isReadOnly = true;
						}
						isReadOnly |= item.Folder.IsReadOnly;

						if (itemCount == 1000) // we don't want to iterate through too many items if too many are selected
						{
							tooMany = true;
							break;
						}
					}
					// For contacts the blocking field is GroupsRecordType rather than Recurrence.
					requirementsSatisfied3 = !tooMany && !pimAccounts.Any(a => a.UnsupportedContactFields.HasFlag(Contact.UnsupportedFields.GroupsRecordType));
				}
			}

			#endregion

			// Needs a selection that isn't entirely messages with attachments and no read-only
			// folder.
			stripButton_Snooze.Enabled = anyItemSelected && !requirementsSatisfied2 && !isReadOnly;

			#region Update Actions toolbar item and menu subitems

			// Controls that modify or move items need both a selection and writable folders.
			stripButton_MoveToFolder.Enabled = stripButton_Delete.Enabled = stripButton_MoveToInbox.Enabled = stripButton_MoveToJunk.Enabled = stripButton_FollowUp.Enabled
				= stripButton_EditNote.Enabled = stripButton_MarkAsRead.Enabled = stripButton_MarkAsUnread.Enabled
				= menuItem_Actions_MarkCompleted.Enabled = menuItem_Actions_Snooze.Enabled
				= menuItem_Actions_Delete.Enabled = menuItem_Actions_FollowUp.Enabled
				= menuItem_Actions_MoveToFolder.Enabled = menuItem_Actions_QuickMove.Enabled
				= menuItem_Edit_Cut.Enabled = anyItemSelected && !isReadOnly;

			// Controls that only read or copy items need just a selection.
			stripButton_CopyToFolder.Enabled = stripButton_Reply.Enabled = stripButton_ReplyAll.Enabled
				= stripButton_Forward.Enabled = stripButton_ForwardAsAttachment.Enabled
				= stripButton_ForwardAsOriginal.Enabled = stripButton_Edit.Enabled = stripButton_WatchForReply.Enabled
				= stripButton_MarkAsCompleted.Enabled = stripButton_CreateTaskFromMessage.Enabled = stripButton_CreateEventFromMessage.Enabled 
				= stripButton_QuickActions.Enabled = anyItemSelected;

			menuItem_Actions_Format.Enabled = menuItem_Actions_CopyToFolder.Enabled = menuItem_Actions_QuickCopy.Enabled
				= menuItem_Actions_Reply.Enabled = menuItem_Actions_ReplyAll.Enabled
				= menuItem_Actions_Forward.Enabled = menuItem_Actions_Task.Enabled = menuItem_Actions_Meeting.Enabled
				= menuItem_Actions_Rule.Enabled = menuItem_Actions_EditNote.Enabled = menuItem_Actions_WatchForReply.Enabled = anyItemSelected;

			// Hidden outside the chat view; inside it, it is reassigned below based on whether an
			// account is selected.
			stripButton_ChatChangeStatus.Visibility = GetVisibility(activeViewControl is ControlMainViewChat);
			if (activeViewControl is ControlMainViewChat controlMainViewChat)
			{
				IIMAccount? account = controlMainViewChat.SelectedAccount;
				bool channelSupport = account?.SupportsChannels() ?? false;

				// Share is always hidden here, although its Enabled state is still computed
				// further down.
				stripButton_ChatShareMessage.Visibility = ControlToolStrip.ToolStripItemVisibility.Never;
				var message = controlMainViewChat.SelectedMessage;
				// Messages flagged HideButtons are treated as no message, so message actions and
				// link handling come out empty.
				if (message?.Flags.HasFlag(IMFlags.HideButtons) == true)
				{
					message = null;
				}
				var chatChannelActions = account?.GetSupportedChannelActions((controlMainViewChat.SelectedChannel as ContactItem).GetChannelInfoOrEmpty(), null);
				stripButton_ChatSaveMessage.Visibility = stripButton_ChatRemindMeMessage.Visibility = ControlToolStrip.ToolStripItemVisibility.Never;
				var actionFlags = account?.GetSupportedMessageActions(message);

				// Without a selected account these buttons keep their previous visibility.
				if (account is not null)
				{
					stripButton_DeleteChatMessage.Visibility = GetVisibility(chatChannelActions?.HasFlag(ChatChannelActionType.DeleteChannel) ?? false);
					stripButton_ChatAddReaction.Visibility = GetVisibility(chatChannelActions?.HasFlag(ChatChannelActionType.MuteChannel) ?? false);
					stripButton_ChatThreadReply.Visibility = stripButton_ChatInviteMemberMessage.Visibility = GetVisibility(channelSupport);
					UpdateChatAccountStatus();
				}

				{
					// With no account the list is empty, so every status menu item is hidden.
					var supportedStates = account?.SupportedStates ?? Array.Empty<OnlineStatus>();
					menuItem_ChatStatus_Online.Visible = supportedStates.Contains(OnlineStatus.Online);
					menuItem_ChatStatus_FreeForChat.Visible = supportedStates.Contains(OnlineStatus.FreeForChat);
					menuItem_ChatStatus_Away.Visible = supportedStates.Contains(OnlineStatus.AwayAFK);
					menuItem_ChatStatus_NotAvailable.Visible = supportedStates.Contains(OnlineStatus.NotAvailableXA);
					menuItem_ChatStatus_DoNotDisturb.Visible = supportedStates.Contains(OnlineStatus.DoNotDisturbDND);
					menuItem_ChatStatus_Offline.Visible = supportedStates.Contains(OnlineStatus.OfflineInvisible);
					menuItem_ChatStatus_Separator1.Visible = account is not null;
					menuItem_ChatStatus_ChangeStatusText.Visible = account is not null;
				}

				// Link-based actions need a real message that is neither a placeholder nor hidden.
				bool canResolveLinks = message is not null && !message.Flags.HasFlag(IMFlags.IsPlaceholder) && !message.Flags.HasFlag(IMFlags.HideButtons);

				stripButton_DeleteChatMessage.Enabled = (actionFlags?.HasFlag(ChatMessageActionType.Delete) ?? false);
				// Thread reply also needs the selected channel to be a contact the account can
				// reply to through its primary IM.
				stripButton_ChatThreadReply.Enabled = canResolveLinks && (controlMainViewChat.SelectedChannel is ContactItem selectedChannel) &&
					(controlMainViewChat.SelectedAccount?.CanReplyToMessage(selectedChannel.PrimaryIM) ?? false);

				stripButton_ChatAddReaction.Enabled = (actionFlags?.HasFlag(ChatMessageActionType.AddReaction) ?? false);
				stripButton_ChatShareMessage.Enabled = canResolveLinks && channelSupport;
				stripButton_ChatSaveMessage.Enabled = (actionFlags?.HasFlag(ChatMessageActionType.Save) ?? false);
				stripButton_ChatRemindMeMessage.Enabled = (actionFlags?.HasFlag(ChatMessageActionType.RemindMe) ?? false);
				stripButton_ChatInviteMemberMessage.Enabled = (chatChannelActions?.HasFlag(ChatChannelActionType.InviteUsers) ?? false) &&
					(controlMainViewChat.SelectedChannel is not null);
				// Invites are further refused for channels whose primary IM type is SlackChannel.
				if (stripButton_ChatInviteMemberMessage.Enabled)
				{
					if (controlMainViewChat.SelectedChannel is ContactItem contact)
					{
						stripButton_ChatInviteMemberMessage.Enabled = contact.PrimaryIM.EnsureNotNull().ContactType != IMContactType.SlackChannel;
					}
				}

				{
					// These buttons are shown only for JabberAccount and hidden for every other
					// account type or none.
					var chatSpecificVisibility = GetVisibility(account is JabberAccount);
					stripButton_ChatAuthorizationRequests.Visibility = stripButton_ChatFileTransfers.Visibility =
						stripButton_ChatAddContacts.Visibility = stripButton_ChatShowProfile.Visibility
						= chatSpecificVisibility;

					stripButton_ChatChangeStatus.Visibility = GetVisibility(account is not null);
				}
			}
			// Archive is only forced off here; it is not enabled in this method.
			if (!anyItemSelected)
				stripButton_Archive.Enabled = false;

			// Tagging combines the view-specific account check with selection and write access.
			stripButton_Tag.Enabled = menuItem_Actions_Tag.Enabled
				= menuItem_Actions_QuickTag.Enabled = menuItem_Actions_RemoveAllTags.Enabled = requirementsSatisfied3 && anyItemSelected && !isReadOnly;

			// Lazily evaluated, so Available reflects the menu item states set above; it is
			// enumerated by Count and FirstOrDefault.
			var markMenuAvailableItems = stripButton_Mark.DropDownItems
				.Cast<ToolStripItem>()
				.Where(x => x.Available);
			// The Mark button also stays usable when only the categories menu sits under it.
			stripButton_Mark.Enabled = !isReadOnly && anyItemSelected &&
				(markMenuAvailableItems.Count() > 0 || IsCategoriesMenuUnderMarkButton);

			// The Mark button's image follows its first available dropdown item, checked in this
			// order, falling back to the tag image if categories are present, then the generic
			// one.
			var firstMenuAvailableItem = markMenuAvailableItems.FirstOrDefault();
			if (firstMenuAvailableItem == menuItem_Mark_FollowUp)
			{
				stripButton_Mark.ImageList = MultiResImageResources.FlagOutline;
			}
			else if (firstMenuAvailableItem == menuItem_Mark_MarkAsRead)
			{
				stripButton_Mark.ImageList = MultiResImageResources.Read;
			}
			else if (firstMenuAvailableItem == menuItem_Mark_MarkAsUnread)
			{
				stripButton_Mark.ImageList = MultiResImageResources.Unread;
			}
			else if (firstMenuAvailableItem == menuItem_Mark_MoveToJunk)
			{
				stripButton_Mark.ImageList = MultiResImageResources.Junk;
			}
			else if (firstMenuAvailableItem == menuItem_Mark_MoveToInbox)
			{
				stripButton_Mark.ImageList = MultiResImageResources.MoveToInbox;
			}
			else if (firstMenuAvailableItem == menuItem_Mark_MoveToArchive)
			{
				stripButton_Mark.ImageList = MultiResImageResources.Archive;
			}
			else if (IsCategoriesMenuUnderMarkButton)
			{
				stripButton_Mark.ImageList = MultiResImageResources.TagOutline;
			}
			else
			{
				stripButton_Mark.ImageList = MultiResImageResources.Mark;
			}
			#endregion

			// Print depends only on the view's CanPrintAll, not on the selection.
			stripButton_Print.Enabled = canPrintAll;

			stripButton_FollowUp.Checked = menuItem_Mark_FollowUp.Checked = isItemFlagged; //update the state of "folloup" toolagrs

			// "tag" toolbar
			var itemType = CurrentItemType();
			var categorizableControl = getCategorizableControl();
			if (categorizableControl != null)
				stripButton_Tag.SetSource(categorizableControl.SelectedCategoriesItems, itemType, (IAccount?)(currentlySelectedFolder?.Account as ICategoryAccount));
			else
				stripButton_Tag.SetSource(null, itemType, (IAccount?)(currentlySelectedFolder?.Account as ICategoryAccount));

			// Ends the SuspendLayout started at the top so the accumulated changes are laid out
			// once.
			this.ResumeLayout();
		}
	}
}
