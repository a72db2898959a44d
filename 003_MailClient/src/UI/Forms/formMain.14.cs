/*
 * Handles the main form's menu, toolbar and context-menu commands: watch-for-reply timing, Go
 * navigation, quick switch, quick-text replies, send/receive and toolbar customization. Most
 * handlers forward a FormMainCommand to activeViewControl, or cast it to one view type and do
 * nothing when that view is not active. The toolStripItemsLoader handlers run after a toolbar set
 * loads. They sync menu items with their paired buttons, restore the contact list view and tidy
 * drop-down separators and arrows. Events raised by the active view are routed to a per-type
 * handler chosen from activatedItemType.
 */
using MailClient.Abstractions;
using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Filters;
using MailClient.HtmlOperations;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using MailClient.Mail;
using MailClient.QuickActions;
using static MailClient.Reminders.Common;
using MailClient.Security;
using MailClient.Settings.Client;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Task;
using MailClient.UI.Categories;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Folders;
using MailClient.UI.Controls.MainViewControls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripButtons;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
	public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
	{
		/// <summary>
		/// The two "pick date and time" items open a dialog, and cancelling it sends nothing. Every
		/// other item turns its Tag into a notify time and always sends the command, with a null
		/// time when the item has no Tag.
		/// </summary>
		private void menuItem_WatchForNotRepliedSetTime(object sender, EventArgs e)
		{
			DateTime? dateTime = null;

			ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

			if (menuItem == menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime ||
				menuItem == menuItem_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime)
			{
				using (var dateTimeSelect = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied))
				{
					if (dateTimeSelect.ShowDialog(this) == DialogResult.OK)
					{
						// The dialog's local time is converted to UTC before it reaches the view.
						activeViewControl?.PerformCommand(FormMainCommand.WatchForNotReplied, dateTimeSelect.SelectedDate.ToUniversalTime());
					}
				}
			}
			else
			{
				if (menuItem?.Tag != null)
				{
					object notifyWhenNotRepliedOption = menuItem.Tag;

					dateTime = notifyWhenNotRepliedOption.GetNotifyTimeWhenNotRepliedFromOption();
				}

				activeViewControl?.PerformCommand(FormMainCommand.WatchForNotReplied, dateTime);
			}
		}

		private void menuItem_WatchForReply_StopWatching_Click(object sender, EventArgs e)
		{
			activeViewControl?.PerformCommand(FormMainCommand.StopWatching);
		}

		private void menuItem_Actions_WatchForReply_NotifyWhenNotReplied_DropDownOpening(object sender, EventArgs e)
		{
			// Works out the "later today" notify time and shows that item only when the result
			// still falls on today's UTC day of month. For example, if it lands on the 5th while
			// UTC now is the 4th, the item is hidden.
			DateTime notifyTimeWhenNotRepliedFromOption = ((object)MailNotificationNotifyWhenNotRepliedOptions.LaterToday).GetNotifyTimeWhenNotRepliedFromOption(default);

			menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Visible = notifyTimeWhenNotRepliedFromOption.Day == DateTime.UtcNow.Day;
		}

		/// <summary>
		/// Chat views get contact suggestions, other views get QuickSwitchSuggestion. The dialog
		/// title is the menu text without its mnemonic. On OK a folder result selects that folder
		/// and returns; a contact result is selected only when the folders control is a chat one.
		/// </summary>
		private void menuItem_Go_QuickSwitch_Click(object sender, EventArgs e)
		{
			using (formQuickSelect formQuickSelect = new formQuickSelect(
				       activatedItemType == DisplayItemType.Chat ? QuickSwitchChatSuggestion : QuickSwitchSuggestion,
				       menuItem_Go_QuickSwitch.Text.RemoveMnemonic() ?? string.Empty, ImageResources.Folder))
			{
				DialogResult dialogResult = formQuickSelect.ShowDialog(this);

				if (dialogResult == DialogResult.OK)
				{
					if (formQuickSelect.SelectedValue is Folder folder && activeControlFolders != null)
					{
						activeControlFolders.SelectedFolder = folder;
						return;
					}
				}
				
				if (dialogResult == DialogResult.OK)
				{
					if (formQuickSelect.SelectedValue is ContactItem contactItem)
					{
						if (activeControlFolders is controlChatFolders folders)
						{
							folders.SelectContact(contactItem);
						}
					}
				}
			}
		}


		/// <summary>
		/// Loads the nodes of each folders control once, remembering it in QuickMoveCopyReloaded,
		/// then returns at most 10 contacts whose FileAs contains the text. Each suggestion carries
		/// the contact itself as its value.
		/// </summary>
		private Suggestion[] QuickSwitchChatSuggestion(string text)
		{
			if (activeControlFolders == null)
			{
				return Array.Empty<Suggestion>();
			}

			// This runs before the chat type check, so non-chat folder controls are also loaded
			// and recorded here.
			if (!QuickMoveCopyReloaded.Contains(activeControlFolders))
			{
				activeControlFolders.ForceLoadNodes(false);
				QuickMoveCopyReloaded.Add(activeControlFolders);
			}

			if (activeControlFolders is not controlChatFolders controlChatFolders)
			{
				return Array.Empty<Suggestion>();
			}

			// The match is a case-insensitive substring test, so "an" matches both "Anna" and
			// "Dan".
			return controlChatFolders.Contacts.Where(f =>
				f.FileAs.Contains(text, StringComparison.CurrentCultureIgnoreCase))
				.Take(10).Select(c => new Suggestion(c.FileAs, null, c)).ToArray();
		}

		private void menuItem_Go_Next_Message_Click(object sender, EventArgs e)
		{
			if (!(activeViewControl is ControlMainViewMail controlMainViewMail))
				return;

			controlMainViewMail.DataGrid.SelectNext();
		}

		internal void menuItem_Go_Next_UnreadMessage_Click(object sender, EventArgs e)
		{
			if (!(activeViewControl is ControlMainViewMail controlMainViewMail))
				return;

			// Only mail or conversation rows with IsUnread set count as a stop; other row types
			// are skipped.
			controlMainViewMail.DataGrid.SelectNext((_, o) => o is MailItem { IsUnread: true } || o is ConversationItem { IsUnread: true });
		}

		private void menuItem_Go_Previous_Message_Click(object sender, EventArgs e)
		{
			if (!(activeViewControl is ControlMainViewMail controlMainViewMail))
				return;

			controlMainViewMail.DataGrid.SelectPrevious();
		}

		private void menuItem_Go_Previous_UnreadMessage_Click(object sender, EventArgs e)
		{
			if (!(activeViewControl is ControlMainViewMail controlMainViewMail))
				return;

			controlMainViewMail.DataGrid.SelectPrevious((_, o) => o is MailItem { IsUnread: true } || o is ConversationItem { IsUnread: true });
		}

		private void menuItem_Go_Today_Click(object sender, EventArgs e)
		{
			if (activeViewControl is ControlMainViewEvent controlMainViewEvent)
				controlMainViewEvent.PerformCommand(FormMainCommand.Today);
		}

		private void menuItem_Go_CustomDate_Click(object sender, EventArgs e)
		{
			if (activeViewControl is ControlMainViewEvent controlMainViewEvent)
			{
				// Sends SetView with false first, then opens the calendar's go-to-date prompt.
				controlMainViewEvent.PerformCommand(FormMainCommand.SetView, false);
				controlMainViewEvent.ControlCalendar.GoToDate();
			}
		}

		private void menuItem_Go_Home_Click(object sender, EventArgs e)
		{
			// Runs the configured startup navigation, then selects the first mail row if a mail
			// view ends up active.
			GoOnStartup(CommonSettings.GoOnStartup, out _);

			if (!(activeViewControl is ControlMainViewMail controlMainViewMail)) 
				return;

			// When the grid is not yet bound, selection is deferred until the view's next
			// FolderChanged.
			if (controlMainViewMail.DataGrid.DataSource != null)
				controlMainViewMail.DataGrid.SelectFirst();
			else
				controlMainViewMail.FolderChanged += SelectFirstOnFolderChanged;
		}

		private void SelectFirstOnFolderChanged(object sender, EventArgs e)
		{
			if (!(activeViewControl is ControlMainViewMail controlMainViewMail))
				return;

			controlMainViewMail.DataGrid.SelectFirst();
			// Unsubscribing makes this a one-shot handler, so later folder changes do not reset
			// the selection.
			controlMainViewMail.FolderChanged -= SelectFirstOnFolderChanged;
		}

		private void menuItem_Actions_MarkCompleted_Click(object sender, EventArgs e)
		{
			if (activeViewControl is ControlMainViewTask controlMainViewContact)
				controlMainViewContact.PerformCommand(FormMainCommand.MarkAsCompleted);
		}

		private void ReplyWithQuickTextsOpening(object sender, EventArgs e)
		{
			ReplyWithQuickTextsOpeningWithAction(FormMainCommand.ReplyWithQuickText, sender);
		}

		private void ReplyAllWithQuickTextsOpening(object sender, EventArgs e)
		{
			ReplyWithQuickTextsOpeningWithAction(FormMainCommand.ReplyAllWithQuickText, sender);
		}

		/// <summary>
		/// Rebuilds the drop-down on every opening from the current snippets. Clearing it first
		/// stops items from piling up across openings. Each item sends the given reply command with
		/// its snippet, and an empty result gets a disabled placeholder item.
		/// </summary>
		private void ReplyWithQuickTextsOpeningWithAction(FormMainCommand command, object sender)
		{
			if (!(sender is ToolStripMenuItemEx menuItemEx))
				return;

			menuItemEx.DropDownItems.Clear();
			menuItemEx.DropDownItems.AddRange(Program.Snippets.QuickTextMenuItems(quickText => ReplyWithQuickText(command, quickText)));

			if (menuItemEx.DropDownItems.Count == 0)
			{
				ToolStripMenuItemEx noTextFound = new ToolStripMenuItemEx(Resources.UI.Forms.NoQuickTextFound)
				{
					Enabled = false
				};
				menuItemEx.DropDownItems.Add(noTextFound);
			}
		}

		private void ReplyWithQuickText(FormMainCommand command, Snippet quickText)
		{
			activeViewControl?.PerformCommand(command, quickText);
		}

		private void menuItem_ReceiveAll_Click(object sender, EventArgs e)
		{
			// Marks the user as online before starting the transfer.
			Program.AccountManager.UserOnline = true;
			Program.AccountManager.ReceiveAll();
		}

		private void menuItem_SendAll_Click(object sender, EventArgs e)
		{
			Program.AccountManager.UserOnline = true;
			Program.AccountManager.SendAll();
		}

		private void menuItem_SendAndReceiveAll_Click(object sender, EventArgs e)
		{
			sendReceiveAll();
		}

		private void accountSendAndReceive_Click(object sender, EventArgs e)
		{
			// The account comes from the item's Tag; items whose Tag is not an IAccount are
			// ignored.
			if (sender is ToolStripMenuItem item && item.Tag is IAccount user)
				Program.AccountManager.SendAndReceive(user.EnsureNotNull());
		}

		private void accountSend_Click(object sender, EventArgs e)
		{
			if (sender is ToolStripMenuItem item && item.Tag is IAccount user)
				Program.AccountManager.Send(user.EnsureNotNull());
		}

		private void accountReceive_Click(object sender, EventArgs e)
		{
			if (sender is ToolStripMenuItem item && item.Tag is IAccount user)
				Program.AccountManager.Receive(user.EnsureNotNull());
		}

		private void menuItem_Refresh_ShowOperations_Click(object sender, EventArgs e)
		{
			GUIStatus.Instance.ShowOperations();
		}

		private void stripButton_Operations_Click(object sender, EventArgs e)
		{
			GUIStatus.Instance.ShowErrors();
		}

		private void toolStripMenuItem_Customize_Click(object sender, EventArgs e)
		{
			EditToolbar(this);
		}

		private void contextMenu_Customize_Opening(object sender, CancelEventArgs e)
		{
			// The customize menu is suppressed in the initial and widget views.
			if (activatedItemType == DisplayItemType.Initial || activatedItemType == DisplayItemType.Widget)
				e.Cancel = true;
		}

		private void toolStripItemsLoader_Mail_Loaded(object sender, EventArgs e)
		{
			// Layout is suspended while menus, categories, drop-down arrows and enabled states are
			// recomputed, so the form lays out once.
			SuspendLayout();

			updateButtonsMenuPairs(DisplayItemType.Mail);
			refreshCategoriesUnderMark();

			// Only buttons in the "mail" group get their drop-down separators and arrow refreshed.
			foreach (var item in toolStrip_Center.Items.Where(item => item.GroupKey == "mail"))
			{
				if (item is ControlToolStripButton button)
					updateDropDownForButton(button);
			}

			updateButtonsEnabledState();

			ResumeLayout();
		}

		private void toolStripItemsLoader_Note_Loaded(object sender, EventArgs e)
		{
			// The forward menu items are hidden in the note toolbar.
			menuItem_Forward_Forward.Available = false;
			menuItem_Forward_ForwardAsOriginal.Available = false;
			menuItem_Forward_Resend.Available = false;

			updateButtonsMenuPairs(DisplayItemType.Note);
		}

		private void toolStripItemsLoader_Contact_Loaded(object sender, EventArgs e)
		{
			SuspendLayout();

			updateButtonsMenuPairs(DisplayItemType.Contact);

			// Restores the last contact list view, using the phone view's name as the default. The
			// matching available item is checked and applied, and all others are unchecked.
			string lastContactListView = Program.Settings.GetLastContactListView(menuItem_List_Phone.Name);
			bool found = false;

			foreach (ToolStripMenuItemEx item in stripButton_List.DropDownItems)
			{
				if (item.Available && item.Name == lastContactListView)
				{
					item.Checked = true;

					setContactListButton(item);

					found = true;
				}
				else
				{
					item.Checked = false;
				}
			}

			if (!found)
			{
				// The loop breaks at once, so only the first item is checked when nothing matched;
				// an empty drop-down changes nothing.
				foreach (ToolStripMenuItemEx item in stripButton_List.DropDownItems)
				{
					item.Checked = true;

					stripButton_List.ImageList = item.ImageList;
					break;
				}
			}

			ResumeLayout();
		}

		private void toolStripItemsLoader_Chat_Loaded(object sender, EventArgs e)
		{
			SuspendLayout();

			// Every list item is shown and enabled, and the button ends up with the last item's
			// image list.
			foreach (ToolStripMenuItemEx item in stripButton_List.DropDownItems)
			{
				item.Visible = true;
				item.Enabled = true;
				stripButton_List.ImageList = item.ImageList;
			}

			ResumeLayout();
		}

		private void setContactListButton(ToolStripMenuItemEx item)
		{
			// Updates the button when its current image list has no sizes or the chosen item is
			// visible. The button text is the item text placed in the ContactListView resource
			// format.
			if (!stripButton_List.ImageList.GetAvailableSizes(false).Any() || item.Visible)
			{
				stripButton_List.ImageList = item.ImageList;
				stripButton_List.Text = string.Format(Resources.UI.Forms.ContactListView, item.Text);
			}
		}

		/// <summary>
		/// A menu item is available only when its paired button sits in the Extended position with
		/// Always visibility. Types other than contact, note and mail change nothing.
		/// </summary>
		private void updateButtonsMenuPairs(DisplayItemType type)
		{
			if (type == DisplayItemType.Contact)
			{
				foreach (var pair in contactToolStripPairs)
				{
					pair.MenuItem.Available = pair.Button.Position == ToolStripItemPosition.Extended && pair.Button.Visibility == ToolStripItemVisibility.Always;
				}

				return;
			}

			if (type == DisplayItemType.Note)
			{
				foreach (var pair in noteToolStripPairs)
				{
					pair.MenuItem.Available = pair.Button.Position == ToolStripItemPosition.Extended && pair.Button.Visibility == ToolStripItemVisibility.Always;
				}

				return;
			}

			if (type == DisplayItemType.Mail)
			{
				foreach (var pair in mailToolStripPairs)
				{
					pair.MenuItem.Available = pair.Button.Position == ToolStripItemPosition.Extended  && pair.Button.Visibility == ToolStripItemVisibility.Always;
				}

				return;
			}
		}

		/// <summary>
		/// Hides leading, trailing and back-to-back separators, and shows the drop-down arrow only
		/// when at least one non-separator item is available. Example: [SepA, Item1 available,
		/// SepB, SepC, Item2 unavailable]. SepA is shown by Item1, SepB is hidden by SepC, and SepC
		/// is hidden at the end. SepA is then hidden as the first available item, leaving only
		/// Item1 and a visible arrow.
		/// </summary>
		private void updateDropDownForButton(ControlToolStripButton button)
		{
			bool arrowVisibleState = true;

			if (button.HasDropDownItems)
			{
				ToolStripSeparator lastSeparator = null;

				foreach (System.Windows.Forms.ToolStripItem item in button.DropDownItems)
				{
					if (item is ToolStripSeparator separator)
					{
						// A second separator before any available item hides the pending one, so
						// at most one separator survives between items.
						if (lastSeparator != null) lastSeparator.Available = false;

						lastSeparator = separator;
					}
					else if (item.Available)
					{
						arrowVisibleState = false;

						if (lastSeparator != null)
						{
							lastSeparator.Available = true;
							lastSeparator = null;
						}
					}
				}

				// A separator left pending after the last available item would trail the list, so
				// it is hidden.
				if (lastSeparator != null) lastSeparator.Available = false;

				// A separator left first in the list would lead it, so it is hidden too.
				if(button.DropDownItems.Cast<System.Windows.Forms.ToolStripItem>().FirstOrDefault(x => x.Available) is ToolStripSeparator toolStripSeparator)
					toolStripSeparator.Available = false;
			}

			// arrowVisibleState stays true only when no available non-separator item was found, so
			// the arrow visibility is its inverse.
			var visible = !arrowVisibleState;

			// The button is repainted only when the arrow state actually changes.
			if (button.DropDownArrowVisible != visible)
			{
				button.DropDownArrowVisible = visible;
				button.Invalidate();
			}
		}

		/// <summary>
		/// Categories go under the mark button when the tag button is popup-only or sits in the
		/// Extended position.
		/// </summary>
		private bool IsCategoriesMenuUnderMarkButton => stripButton_Tag.Visibility == ToolStripItemVisibility.OnlyWhenPopup || stripButton_Tag.Position == ToolStripItemPosition.Extended;

		private void refreshCategoriesUnderMark()
		{
			// Old categories are always removed, so the menu stays empty when the condition below
			// fails.
			categoriesMenuPart.RemoveCategories();

			ICategoryGroupEditable categorizableControl = getCategorizableControl();

			if (IsCategoriesMenuUnderMarkButton && categorizableControl != null)
			{
				// The account is passed only when a folder is selected and its account implements
				// ICategoryAccount; otherwise null is passed.
				categoriesMenuPart.RefreshMenu(
					ItemType.Mail,
					categorizableControl.SelectedCategoriesItems,
					currentlySelectedFolder == null ? null : currentlySelectedFolder.Account as ICategoryAccount);
			}
		}

		/// <summary>
		///   Mac can not use owner windows for dialogs
		/// </summary>
		public IWin32Window DialogOwner(IWin32Window? owner = null)
		{
			// Returns the given owner, or this form when none is given; on macOS it returns null
			// whatever is passed.
			return OperatingSystem.IsMacOS() ? null : owner ?? this;
		}

		private void ActiveViewControl_EventOccurred(object sender, MainViewControlEventArgs e)
		{
			ViewEventHandler handler = null;
			// Picks the handler that matches the current item type. Types without a case, such as
			// Chat, leave handler null and the event is dropped.
			switch (activatedItemType)
			{
				case DisplayItemType.Mail:
					handler = mailViewEventHandler;
					break;
				case DisplayItemType.Event:
					handler = eventViewEventHandler;
					break;
				case DisplayItemType.Task:
					handler = taskViewEventHandler;
					break;
				case DisplayItemType.Contact:
					handler = contactViewEventHandler;
					break;
				case DisplayItemType.Note:
					handler = noteViewEventHandler;
					break;
				case DisplayItemType.IndexedAttachment:
					handler = attachmentViewEventHandler;
					break;
				default:
					handler = null;
					break;
			}

			if(handler != null) handler.HandleEvent(sender, e);
		}
	}
}
