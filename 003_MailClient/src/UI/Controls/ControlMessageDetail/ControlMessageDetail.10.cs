/*
 * Runs the message detail view's action and context menus and several helpers around them. The
 * snooze and watch-for-reply submenus are filled with freshly computed times each time they open.
 * Most action clicks read the target message id from menuActions.Tag and pass it to a per-message
 * operation. The classification submenu is rebuilt from the enum on every opening. Browser zoom
 * requests are forwarded to page JavaScript, and attachment id strings of the form
 * "messageId/key;messageId/key" are resolved into Attachment objects through tryGetMail. The
 * category-editing and UI-dispatcher interfaces are implemented over contextMenuMailItem and the
 * control's own thread, and embedded text resources are loaded from two assemblies.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Web;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Preview;
using MailClient.Common.UI.TaskDialog;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Views;
using MailClient.UI.Categories;
using MailClient.UI.Commands;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Classification;
using MailClient.UI.Rules;
using MailClient.Utils;
using MailClient.Utils.Text;

namespace MailClient.UI.Controls.ControlMessageDetail
{
	public partial class ControlMessageDetail : 
		global::MailClient.Common.UI.Controls.AutomationViewUserControl, 
		global::MailClient.Storage.Views.IUIDispatcher, 
		global::MailClient.UI.Categories.ICategoryGroupEditable
	{
		/// <summary>
		/// Computes every snooze time again when the submenu opens, so the labels follow the
		/// current clock. Each item's Tag gets the same DateTime shown in its label, so a clicked
		/// item carries its time. LaterToday, LaterThisWeek and ThisWeekend hide themselves when no
		/// time comes back for them.
		/// </summary>
		private void menuItem_Actions_Snooze_DropDownOpening(object sender, global::System.EventArgs e)
		{
			global::System.Nullable<global::System.DateTime> snoozeTimeFromOption = global::MailClient.Reminders.Common.GetSnoozeTimeFromOption(global::MailClient.Reminders.Common.SnoozeOptions.LaterToday);
			if (snoozeTimeFromOption.HasValue)
			{
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_LaterToday).Visible = true;
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_LaterToday).Text = global::MailClient.Resources.UI.Reminders.SnoozeButtonLaterToday + " (" + global::MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(snoozeTimeFromOption.Value) + ")";
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_LaterToday).Tag = snoozeTimeFromOption.Value;
			}
			else
			{
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_LaterToday).Visible = false;
			}
			// Tomorrow is never hidden: GetValueOrDefault turns a null result into
			// default(DateTime), and that value is then shown and stored.
			global::System.DateTime dateTime = global::MailClient.Reminders.Common.GetSnoozeTimeFromOption(global::MailClient.Reminders.Common.SnoozeOptions.Tomorrow).GetValueOrDefault();
			((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_Tomorrow).Text = global::MailClient.Resources.UI.Reminders.SnoozeButtonTomorrow + " (" + global::MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(dateTime) + ")";
			((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_Tomorrow).Tag = dateTime;
			// Works the same way as LaterToday: the item is visible and labelled only when a time
			// exists for it.
			global::System.Nullable<global::System.DateTime> snoozeTimeFromOption2 = global::MailClient.Reminders.Common.GetSnoozeTimeFromOption(global::MailClient.Reminders.Common.SnoozeOptions.LaterThisWeek);
			if (snoozeTimeFromOption2.HasValue)
			{
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_LaterThisWeek).Visible = true;
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_LaterThisWeek).Text = global::MailClient.Resources.UI.Reminders.SnoozeButtonLaterThisWeek + " (" + global::MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(snoozeTimeFromOption2.Value) + ")";
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_LaterThisWeek).Tag = snoozeTimeFromOption2.Value;
			}
			else
			{
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_LaterThisWeek).Visible = false;
			}
			global::System.Nullable<global::System.DateTime> snoozeTimeFromOption3 = global::MailClient.Reminders.Common.GetSnoozeTimeFromOption(global::MailClient.Reminders.Common.SnoozeOptions.ThisWeekend);
			if (snoozeTimeFromOption3.HasValue)
			{
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_ThisWeekend).Visible = true;
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_ThisWeekend).Text = global::MailClient.Resources.UI.Reminders.SnoozeButtonThisWeekend + " (" + global::MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(snoozeTimeFromOption3.Value) + ")";
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_ThisWeekend).Tag = snoozeTimeFromOption3.Value;
			}
			else
			{
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_ThisWeekend).Visible = false;
			}
			// Like Tomorrow, NextWeek stays visible and falls back to default(DateTime) if no time
			// is returned.
			global::System.DateTime dateTime2 = global::MailClient.Reminders.Common.GetSnoozeTimeFromOption(global::MailClient.Reminders.Common.SnoozeOptions.NextWeek).GetValueOrDefault();
			((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_NextWeek).Text = global::MailClient.Resources.UI.Reminders.SnoozeButtonNextWeek + " (" + global::MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(dateTime2) + ")";
			((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_Snooze_NextWeek).Tag = dateTime2;
		}

		/// <summary>
		/// Needs contextMenuMailItem to be set before the submenu opens, because it is dereferenced
		/// here without a null check. The menu checks are derived from the item's two nullable
		/// reply-watch times.
		/// </summary>
		private void menuItem_Actions_WatchForReply_DropDownOpening(object sender, global::System.EventArgs e)
		{
			global::MailClient.Storage.Application.Mail.MailItem mailItem = contextMenuMailItem;
			global::System.Nullable<global::System.DateTime> notifyWhenReplied = mailItem.NotifyWhenReplied;
			global::System.Nullable<global::System.DateTime> notifyWhenNotReplied = mailItem.NotifyWhenNotReplied;
			((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Actions_WatchForReply_NotifyWhenReplied).Checked = notifyWhenReplied.HasValue && notifyWhenReplied == global::System.DateTime.MinValue;
			((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Actions_WatchForReply_NotifyWhenNotReplied_NoNotification).Checked = !notifyWhenNotReplied.HasValue;
			((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting).Checked = notifyWhenNotReplied.HasValue;
			// When a not-replied notification time is stored, the current-setting entry and its
			// separator are shown together, and the label gives that time converted with
			// ToLocalTime. Otherwise both are hidden and only "no notification" is checked.
			if (notifyWhenNotReplied.HasValue)
			{
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting).Visible = (((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting).Visible = true);
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting).Text = global::MailClient.Utils.DateTimeUtils.ToDayAndTimeFormatString(notifyWhenNotReplied.Value.ToLocalTime());
			}
			else
			{
				((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_WatchForReply_NotifyWhenNotReplied_CurrentSetting).Visible = (((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting).Visible = false);
			}
		}

		/// <summary>
		/// Treats the item's current Checked state, as set in DropDownOpening, as the state before
		/// the toggle: unchecked means turn on, checked means turn off.
		/// </summary>
		private void menuItem_Actions_WatchForReply_Click(object sender, global::System.EventArgs e)
		{
			// The licensing restriction is checked only when the watch is being turned on. Turning
			// it off is never blocked.
			if (!((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Actions_WatchForReply_NotifyWhenReplied).Checked && global::MailClient.Program.LicensingManager.IsFeatureRestricted(this, global::MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply))
			{
				return;
			}
			// Writes the DateTime.MinValue marker to enable the watch, or null to clear it, on the
			// same item the submenu was built for.
			contextMenuMailItem.NotifyWhenReplied = (!((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Actions_WatchForReply_NotifyWhenReplied).Checked ? new global::System.DateTime?(global::System.DateTime.MinValue) : ((global::System.DateTime?)null));
			// Every main mail window updates its special follow-up folder to match the new state.
			foreach (global::MailClient.UI.Forms.formMain item in global::MailClient.UI.UIUtils.FindMainForms(global::MailClient.Storage.Application.ItemType.Mail))
			{
				// Checked still holds the state from before the toggle. Checked means the watch
				// was just removed, so the folder is hidden if it is now empty. Unchecked means it
				// was just added, so the folder is shown.
				if (((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Actions_WatchForReply_NotifyWhenReplied).Checked)
				{
					item.HideSpecialFolderIfEmpty(global::MailClient.Storage.Application.SpecialFolderType.FollowUpFlextern);
				}
				else
				{
					item.ShowSpecialFolder(global::MailClient.Storage.Application.SpecialFolderType.FollowUpFlextern);
				}
			}
		}

		/// <summary>
		/// The LaterToday entry stays visible only when the computed notify time has the same
		/// day-of-month as UtcNow. For example, a computed time on the 15th while UtcNow is on the
		/// 14th hides the item.
		/// </summary>
		private void menuItem_Actions_WatchForReply_NotifyWhenNotReplied_DropDownOpening(object sender, global::System.EventArgs e)
		{
			((global::System.Windows.Forms.ToolStripItem)menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday).Visible = global::MailClient.Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(global::MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions.LaterToday).Day == global::System.DateTime.UtcNow.Day;
		}

		private void menuItem_Actions_Reply_Click(object sender, global::System.EventArgs e)
		{
			// The Tag holds the id of the message the menu was opened for. A Tag that is not a
			// string is passed on as null.
			reply(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_Reply_ReplyWithAI_Click(object sender, global::System.EventArgs e)
		{
			// Uses the same AI entry point as ReplyAll's AI item and differs only in the action
			// type, along with the original sender and event args.
			menuItem_ReplyWithAI(((global::System.Windows.Forms.Control)menuActions).Tag as string, global::MailClient.UI.Mail.CommonOperations.MailActionType.ReplyWithAI, sender, e);
		}

		private void menuItem_Actions_ReplyAll_Click(object sender, global::System.EventArgs e)
		{
			replyAll(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_ReplyAll_ReplyWithAI_Click(object sender, global::System.EventArgs e)
		{
			// Differs from the plain Reply AI handler only in passing ReplyAllWithAI.
			menuItem_ReplyWithAI(((global::System.Windows.Forms.Control)menuActions).Tag as string, global::MailClient.UI.Mail.CommonOperations.MailActionType.ReplyAllWithAI, sender, e);
		}

		private void menuItem_Actions_Forward_Click(object sender, global::System.EventArgs e)
		{
			forward(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_ForwardAsOriginal_Click(object sender, global::System.EventArgs e)
		{
			forwardAsOriginal(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_Resend_Click(object sender, global::System.EventArgs e)
		{
			Resend(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_ForwardAsAttachment_Click(object sender, global::System.EventArgs e)
		{
			forwardAsAttachment(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_Delete_Click(object sender, global::System.EventArgs e)
		{
			delete(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_CreateTaskFromMessage_Click(object sender, global::System.EventArgs e)
		{
			createTask(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_CreateMeetingFromMessage_Click(object sender, global::System.EventArgs e)
		{
			createMeeting(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_ViewMailSource_Click(object sender, global::System.EventArgs e)
		{
			viewSource(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_ViewMailHeader_Click(object sender, global::System.EventArgs e)
		{
			viewHeader(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_FollowUp_Click(object sender, global::System.EventArgs e)
		{
			followUp(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_MarkAsRead_Click(object sender, global::System.EventArgs e)
		{
			markAsRead(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_MarkAsUnread_Click(object sender, global::System.EventArgs e)
		{
			markAsUnread(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_Print_Click(object sender, global::System.EventArgs e)
		{
			print(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_SaveAs_Click(object sender, global::System.EventArgs e)
		{
			saveas(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		/// <summary>
		/// Saves every attachment of the resolved message, taken from the values of AttachmentIDs,
		/// not only the selected ones. Nothing happens if the id does not resolve.
		/// </summary>
		private void menuItem_Actions_SaveAttachments_Click(object sender, global::System.EventArgs e)
		{
			if (tryGetMail(((global::System.Windows.Forms.Control)menuActions).Tag as string, out var messageDisplayInfo))
			{
				global::MailClient.UI.Mail.CommonOperations.SaveAttachments(GetDialogOwner(), messageDisplayInfo.AttachmentIDs.Values);
			}
		}

		/// <summary>
		/// Collapsing is done inside the rendered page by a script function, not by changing any
		/// message state.
		/// </summary>
		private void menuItem_Actions_CollapseAll_Click(object sender, global::System.EventArgs e)
		{
			ExecuteJavaScriptWithTest("collapseAll();");
		}

		private void menuItem_Actions_ExpandAll_Click(object sender, global::System.EventArgs e)
		{
			ExecuteJavaScriptWithTest("expandAll();");
		}

		private void menuItem_Actions_Properties_Click(object sender, global::System.EventArgs e)
		{
			viewProperties(((global::System.Windows.Forms.Control)menuActions).Tag as string);
		}

		private void menuItem_Actions_MoveToFolder_Click(object sender, global::System.EventArgs e)
		{
			moveOrCopyToFolder(((global::System.Windows.Forms.Control)menuActions).Tag as string, move: true);
		}

		private void menuItem_Actions_MoveToJunk_Click(object sender, global::System.EventArgs e)
		{
			// The top-level junk item acts like the plain "move to junk" choice, with no
			// blacklisting.
			menuItem_Actions_MoveToJunk_MoveToJunk_Click(sender, e);
		}

		private void menuItem_Actions_MoveToJunk_MoveToJunk_Click(object sender, global::System.EventArgs e)
		{
			// The three junk handlers differ only in the MoveToSpamType passed: move only, also
			// blacklist the sender's address, or also blacklist the domain.
			MoveToJunk(((global::System.Windows.Forms.Control)menuActions).Tag as string, global::MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.MoveToSpamOnly);
		}

		private void menuItem_Actions_MoveToJunk_MoveAndBlacklistEmail_Click(object sender, global::System.EventArgs e)
		{
			MoveToJunk(((global::System.Windows.Forms.Control)menuActions).Tag as string, global::MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.BlacklistEmail);
		}

		private void menuItem_Actions_MoveToJunk_MoveAndBlacklistDomain_Click(object sender, global::System.EventArgs e)
		{
			MoveToJunk(((global::System.Windows.Forms.Control)menuActions).Tag as string, global::MailClient.UI.Commands.MoveToSpamCommand.MoveToSpamType.BlacklistDomain);
		}

		private void menuItem_Actions_CopyToFolder_Click(object sender, global::System.EventArgs e)
		{
			// Shares moveOrCopyToFolder with Move; the move flag alone picks copy or move.
			moveOrCopyToFolder(((global::System.Windows.Forms.Control)menuActions).Tag as string, move: false);
		}

		private void menuItem_Actions_MoveToArchive_Click(object sender, global::System.EventArgs e)
		{
			// Unlike the other actions, this one passes no message id from the menu Tag.
			MoveToArchive();
		}

		private void menuItem_Actions_OpenDraft_Click(object sender, global::System.EventArgs e)
		{
			MailDisplayInfo messageDisplayInfo;
			// Opens the draft only when the id resolves and the message has a stored MailItem.
			// Otherwise the click is ignored.
			if (tryGetMail(((global::System.Windows.Forms.Control)menuActions).Tag as string, out messageDisplayInfo) && messageDisplayInfo.MailItem != null)
			{
				global::MailClient.UI.Mail.CommonOperations.Open(this, null, global::MailClient.Storage.ViewModifiers.Default, null, messageDisplayInfo.MailItem);
			}
		}

		private void webBrowser_ZoomChanged(object sender, global::System.EventArgs e)
		{
			// Raises the control's own ZoomChanged with this control as sender, so listeners see
			// the detail view instead of the inner browser.
			if (this.ZoomChanged != null)
			{
				this.ZoomChanged(this, global::System.EventArgs.Empty);
			}
		}

		private void webBrowser_ZoomChanging(object sender, global::MailClient.Common.UI.Controls.CefWebBrowserEx.ZoomChangingEventArgs e)
		{
			// Setting Handled takes the zoom change over here, and the new level is applied
			// through page script instead.
			e.Handled = true;
			// NewValue is a percentage scaled to a factor: 125 becomes "setZoom(1.25); ".
			// InvariantCulture keeps the decimal point as '.', because a comma would split the
			// JavaScript argument.
			ExecuteJavaScriptWithTest("setZoom(" + (e.NewValue / 100f).ToString((global::System.IFormatProvider)global::System.Globalization.CultureInfo.InvariantCulture) + "); ");
		}

		/// <summary>
		/// Returns only the name part when the text parses as a display address. If parsing fails,
		/// the input comes back unchanged.
		/// </summary>
		private string getDisplayNameForContact(string displayText)
		{
			if (MailAddress.TryCreateFromDisplay(displayText, out var createdAddress))
			{
				return createdAddress.Name;
			}
			return displayText;
		}

		/// <summary>
		/// Takes ';'-joined entries of the form "messageId/attachmentKey" and maps each Attachment
		/// found to its full entry string. Null or empty input gives an empty dictionary.
		/// </summary>
		private Dictionary<Attachment, string> GetAttachmentsWithIdsFromAttachmentIds(string attachmentIDs)
		{
			if (string.IsNullOrEmpty(attachmentIDs))
			{
				return new Dictionary<Attachment, string>();
			}
			string[] array = attachmentIDs.Split(';');
			if (array.Length != 0)
			{
				// The slash position and message id come from the first entry only. Every entry is
				// assumed to share that prefix length, and each must contain '/'; otherwise
				// Substring gets -1 and throws.
				int num = array[0].IndexOf("/", StringComparison.Ordinal);
				string id = array[0].Substring(0, num);
				if (tryGetMail(id, out var messageDisplayInfo))
				{
					Dictionary<Attachment, string> dictionary = new Dictionary<Attachment, string>();
					string[] array2 = array;
					foreach (string text in array2)
					{
						// For "m1/a;m1/b", num is 2, so the keys become "a" and "b". Keys missing
						// from the message's AttachmentIDs are skipped. If two entries map to the
						// same Attachment, the later entry string replaces the earlier one.
						string key = text.Substring(num + 1);
						if (messageDisplayInfo.AttachmentIDs.TryGetValue(key, out var value))
						{
							dictionary[value] = text;
						}
					}
					return dictionary;
				}
			}
			// Also reached when the first entry's message id does not resolve through tryGetMail.
			return new Dictionary<Attachment, string>();
		}

		private List<Attachment> getAttachmentsFromAttachmentIds(string attachmentIDs)
		{
			// Returns only the resolved attachments, in the dictionary's key order, and drops the
			// id strings.
			return GetAttachmentsWithIdsFromAttachmentIds(attachmentIDs).Keys.ToList();
		}

		/// <summary>
		/// Parses the same format as GetAttachmentsWithIdsFromAttachmentIds but returns only the
		/// owning message, found from the first entry's prefix. Returns null for empty input or an
		/// unknown id.
		/// </summary>
		private MailDisplayInfo getMailDisplayInfoFromAttachmentIds(string attachmentIDs)
		{
			if (string.IsNullOrEmpty(attachmentIDs))
			{
				return null;
			}
			string[] array = attachmentIDs.Split(';');
			if (array.Length != 0)
			{
				int num = array[0].IndexOf("/", StringComparison.Ordinal);
				string id = array[0].Substring(0, num);
				if (tryGetMail(id, out var messageDisplayInfo))
				{
					return messageDisplayInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns true without prompting when the AskBeforeMailModification setting is off.
		/// Otherwise it shows a Yes/No confirmation, and any result other than the default button's
		/// id returns false.
		/// </summary>
		protected bool AskMailEdit()
		{
			if (global::MailClient.Program.Settings.AskBeforeMailModification)
			{
				global::MailClient.Common.UI.TaskDialog.TaskDialog taskDialog = new global::MailClient.Common.UI.TaskDialog.TaskDialog();
				taskDialog.Content = global::MailClient.Resources.UI_base.AskModifyEmail;
				taskDialog.MainIcon = global::System.Windows.Forms.MessageBoxIcon.Question;
				taskDialog.WindowTitle = global::MailClient.Resources.UI.Controls_base.Confirmation;
				taskDialog.CommonButtons = global::MailClient.Common.UI.TaskDialog.TaskDialogCommonButtons.Yes | global::MailClient.Common.UI.TaskDialog.TaskDialogCommonButtons.No;
				taskDialog.DefaultButton = 6;
				taskDialog.VerificationFlagChecked = false;
				taskDialog.VerificationText = global::MailClient.Resources.UI.Controls_base.DontAskMeAgain;
				if (taskDialog.Show(GetDialogOwner()) != 6)
				{
					return false;
				}
				// The "don't ask again" checkbox is stored only when the user confirms. Checking
				// it and then answering No leaves the setting unchanged.
				global::MailClient.Program.Settings.AskBeforeMailModification = !taskDialog.VerificationFlagChecked;
				return true;
			}
			return true;
		}

		/// <summary>
		/// Rebuilds the classification list on every opening, after disposing the previous items.
		/// The message id comes from the Tag of the strip that owns this item.
		/// </summary>
		private void menuItem_Context_Classification_DropDownOpening(object sender, global::System.EventArgs e)
		{
			if (!(sender is global::System.Windows.Forms.ToolStripMenuItem toolStripMenuItem))
			{
				return;
			}
			global::MailClient.Common.UI.CommonUIUtils.ClearAndDispose(toolStripMenuItem.DropDownItems);
			if (!tryGetMail(toolStripMenuItem.GetCurrentParent()?.Tag as string, out var messageDisplayInfo))
			{
				return;
			}
			global::MailClient.Storage.Application.Mail.MailItem mailItem = messageDisplayInfo.MailItem;
			if (mailItem == null)
			{
				return;
			}
			global::MailClient.Mail.Classification.MailClassification classification = mailItem.Classification;
			((global::System.Windows.Forms.Control)toolStripMenuItem.DropDown).SuspendLayout();
			// Lists every MailClassification value except Undefined, sorted by GetNaturalOrder.
			// The message's current classification is checked, and each item's Tag holds its enum
			// value for the click handler.
			global::System.Collections.Generic.IEnumerable<global::MailClient.Mail.Classification.MailClassification> classifications = global::System.Enum.GetValues<global::MailClient.Mail.Classification.MailClassification>().Except(new[] { global::MailClient.Mail.Classification.MailClassification.Undefined }).OrderBy((global::MailClient.Mail.Classification.MailClassification c) => c.GetNaturalOrder());
			foreach (global::MailClient.Mail.Classification.MailClassification mc in classifications)
			{
				global::MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItemEx = new global::MailClient.Common.UI.Controls.ToolStripMenuItemEx(mc.GetDisplayName())
				{
					Tag = mc,
					Checked = (classification == mc)
				};
				toolStripMenuItem.DropDownItems.Add(toolStripMenuItemEx);
			}
			((global::System.Windows.Forms.Control)toolStripMenuItem.DropDown).ResumeLayout();
		}

		/// <summary>
		/// Reclassifies the message the submenu was opened for to the classification stored in the
		/// clicked item's Tag. Clicks without a classification Tag, or with an id that does not
		/// resolve, are ignored.
		/// </summary>
		private void menuItem_Context_Classification_DropDownItemClicked(object sender, global::System.Windows.Forms.ToolStripItemClickedEventArgs e)
		{
			if (!(sender is global::System.Windows.Forms.ToolStripMenuItem toolStripMenuItem))
			{
				return;
			}
			if (!(e.ClickedItem is global::MailClient.Common.UI.Controls.ToolStripMenuItemEx toolStripMenuItemEx) || !(e.ClickedItem.Tag is global::MailClient.Mail.Classification.MailClassification))
			{
				return;
			}
			global::MailClient.Mail.Classification.MailClassification mailClassification = (global::MailClient.Mail.Classification.MailClassification)e.ClickedItem.Tag;
			if (!tryGetMail(toolStripMenuItem.GetCurrentParent()?.Tag as string, out var messageDisplayInfo))
			{
				return;
			}
			global::MailClient.Storage.Application.Mail.MailItem mailItem = messageDisplayInfo.MailItem;
			if (mailItem == null)
			{
				return;
			}
			// Modifier keys are read at click time. Alt forces a reclassification even when the
			// chosen class is already the current one, and the Ctrl state is passed on as the
			// final flag.
			bool flag = Control.ModifierKeys.HasFlag(Keys.Alt);
			bool flag2 = Control.ModifierKeys.HasFlag(Keys.Control);
			if (toolStripMenuItemEx.Checked && !flag)
			{
				return;
			}
			// The reclassification runs only if CanReclassifyMessagesFromContextMenu allows it for
			// this classification, and it is applied to just this one mail item.
			if (global::MailClient.UI.Mail.Classification.CommonOperations.CanReclassifyMessagesFromContextMenu(GetDialogOwner(), mailClassification))
			{
				global::MailClient.UI.Mail.Classification.CommonOperations.ReclassifyMessages(GetDialogOwner(), null, new global::MailClient.Mail.IMail[] { mailItem }, null, null, mailClassification, flag, flag2);
			}
		}

		private void menuItem_Context_Format_DropDownOpening(object sender, global::System.EventArgs e)
		{
			// Keeps the context-menu and actions-menu format items in step. Both are checked from
			// the same preferred format, and exactly one of HTML or PlainText is checked.
			global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType preferredMessageFormat = GetPreferredMessageFormat();
			((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Context_Format_Html).Checked = (((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Actions_Format_Html).Checked = preferredMessageFormat == global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.HTML);
			((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Context_Format_PlainText).Checked = (((global::System.Windows.Forms.ToolStripMenuItem)menuItem_Actions_Format_PlainText).Checked = preferredMessageFormat == global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.PlainText);
		}

		/// <summary>
		/// Shows the rule item only when the message id resolves. When it does, the item gets the
		/// mail, the account of its MailItem (null if there is none) and a parent form that falls
		/// back to ParentForm when DialogOwner is null.
		/// </summary>
		private void UpdateRulesMenuItem(global::MailClient.UI.Rules.RuleFromMessageToolStripItem toolStripItem, string messageId)
		{
			bool flag = tryGetMail(messageId, out var messageDisplayInfo);
			((global::System.Windows.Forms.ToolStripItem)toolStripItem).Visible = flag;
			if (flag)
			{
				toolStripItem.Mail = messageDisplayInfo.Mail;
				toolStripItem.Account = messageDisplayInfo.MailItem == null ? null : global::MailClient.Accounts.AccountUtils.GetMailAccount(messageDisplayInfo.MailItem);
				toolStripItem.ParentForm = DialogOwner ?? base.ParentForm;
			}
		}

		private void menuItem_Context_Format_Html_Click(object sender, global::System.EventArgs e)
		{
			ForceRefreshWithPreferredMessageFormat(global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.HTML);
		}

		private void menuItem_Context_Format_PlainText_Click(object sender, global::System.EventArgs e)
		{
			ForceRefreshWithPreferredMessageFormat(global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.PlainText);
		}

		/// <summary>
		/// Sets the message format to use for the next refresh and
		/// immediately triggers a refresh to apply it
		/// </summary>
		/// <param name="messageFormat">New message format to use</param>
		public virtual void ForceRefreshWithPreferredMessageFormat(global::System.Nullable<global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType> messageFormat)
		{
			// Stored before calling refresh so that the refresh uses it. A null value is accepted
			// because the parameter is nullable.
			desiredMessageFormat = messageFormat;
			refresh(false);
		}

		/// <summary>
		/// Determines if the current settings should result in the mail
		/// being viewed as HTML or plain text
		/// </summary>
		/// <returns>Preferred message format</returns>
		public global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType GetPreferredMessageFormat()
		{
			if (!ShouldReadInPlainText())
			{
				return global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.HTML;
			}
			return global::MailClient.UI.Controls.ControlMessageDetail.ControlMessageDetail.MessageFormatType.PlainText;
		}

		/// <summary>
		/// Yields at most one item, contextMenuMailItem, or nothing when it is null. Category
		/// operations therefore target the message the context menu was opened for.
		/// </summary>
		public virtual global::System.Collections.Generic.IEnumerable<global::MailClient.Storage.Application.ICategorizableItem> ActiveCategoriesItems
		{
			get
			{
				if (contextMenuMailItem != null)
				{
					yield return contextMenuMailItem;
				}
			}
		}

		/// <summary>
		/// The selected items are the same as the active ones, so both sets name the same single
		/// message.
		/// </summary>
		public virtual global::System.Collections.Generic.IEnumerable<global::MailClient.Storage.Application.ICategorizableItem> SelectedCategoriesItems => ActiveCategoriesItems;

		public void GroupCategorize(global::System.Collections.Generic.IEnumerable<global::MailClient.Storage.Application.ICategorizableItem> items, params global::MailClient.Categories.CategoryItem[] categories)
		{
			// Passes the work directly to the shared category operations; this view adds no
			// filtering.
			global::MailClient.UI.Categories.CommonOperations.AddCategories(items, categories);
		}

		public void GroupUncategorize(global::System.Collections.Generic.IEnumerable<global::MailClient.Storage.Application.ICategorizableItem> items, params global::MailClient.Categories.CategoryItem[] categories)
		{
			global::MailClient.UI.Categories.CommonOperations.RemoveCategories(items, categories);
		}

		public void GroupToggleCategory(global::System.Collections.Generic.IEnumerable<global::MailClient.Storage.Application.ICategorizableItem> items, global::MailClient.Categories.CategoryItem category)
		{
			global::MailClient.UI.Categories.CommonOperations.ToggleCategory(items, category);
		}

		/// <summary>
		/// Queues the delegate asynchronously onto the control's thread through SafeBeginInvoke, so
		/// the caller does not wait. DynamicInvoke wraps any exception from the target in
		/// TargetInvocationException.
		/// </summary>
		void global::MailClient.Storage.Views.IUIDispatcher.Dispatch(global::System.Delegate methodDelegate, params object[] parameters)
		{
			this.SafeBeginInvoke(delegate
			{
				methodDelegate.DynamicInvoke(parameters);
			});
		}

		bool global::MailClient.Storage.Views.IUIDispatcher.CheckAccess()
		{
			// Returns true when the caller already runs on the thread that owns the control, so no
			// marshalling is needed.
			return !this.SafeInvokeRequired();
		}

		/// <summary>
		/// Applies zoom in operation to content displayed in web browser in reading pane.
		/// </summary>
		public virtual bool ZoomIn()
		{
			// Returns the browser's own result unchanged.
			return WebBrowser.ZoomIn();
		}

		/// <summary>
		/// Applies zoom out operation to content displayed in web browser in reading pane.
		/// </summary>
		public virtual bool ZoomOut()
		{
			return WebBrowser.ZoomOut();
		}

		/// <summary>
		/// Resets the zoom to original.
		/// </summary>
		public virtual bool ZoomReset()
		{
			return WebBrowser.ZoomOriginal();
		}

		/// <summary>
		/// Looks for the resource in the executing assembly first and then in the assembly of
		/// WebBrowserJsUtils. Only the fallback is checked with EnsureNotNull, and the stream is
		/// disposed after being read whole.
		/// </summary>
		private static string ReadManifestResourceTextFile(string path)
		{
			Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(path);
			if (manifestResourceStream == null)
			{
				manifestResourceStream = typeof(WebBrowserJsUtils).Assembly.GetManifestResourceStream(path).EnsureNotNull();
			}
			using (manifestResourceStream)
			{
				using StreamReader streamReader = new StreamReader(manifestResourceStream);
				return streamReader.ReadToEnd();
			}
		}

		/// <summary>
		/// Finds the resource the same way as ReadManifestResourceTextFile but streams its text
		/// into sb instead of returning a string.
		/// </summary>
		private static void AppendManifestResourceTextFile(StringBuilder sb, string path)
		{
			Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(path);
			if (manifestResourceStream == null)
			{
				manifestResourceStream = typeof(WebBrowserJsUtils).Assembly.GetManifestResourceStream(path).EnsureNotNull();
			}
			using (manifestResourceStream)
			{
				using StreamReader streamReader = new StreamReader(manifestResourceStream);
				sb.AppendReaderContent(streamReader);
			}
		}

		/// <summary>
		/// Gets the JavaScript for the specific method type and arguments
		/// </summary>
		/// <param name="type">Type of the method i.e. expandmessage</param>
		/// <param name="args">Method arguments</param>
		/// <returns>JavaScript logic from the body of a method with the provided args</returns>
		public static string GetJavaScript(string type, params object[] args)
		{
			if (type == "expandMessage")
			{
				// Produces script only for "expandMessage": args[0] is quoted as the id, and
				// args[1] is lowercased so that True becomes true. For example ("expandMessage",
				// "abc", true) yields a call to expandByMessageId('abc', true), deferred by
				// requestAnimationFrame and guarded by a check that the function exists.
				return $"if (expandByMessageId) requestAnimationFrame(function () {{ expandByMessageId('{args[0]}', {args[1].ToString()?.ToLower()}) }} );";
			}
			// Any other type gives an empty script.
			return string.Empty;
		}

		/// <summary>
		/// Previews selected attachment.
		/// </summary>
		/// <returns>True if preview was opened.</returns>
		public bool PreviewSelectedAttachments()
		{
			// Needs at least one selected attachment id and preview support. The ids are joined
			// with ';' into the format the parser expects, and false is returned when nothing
			// resolves or the preview does not open.
			if (selectedAttachmentIDs.Length != 0 && PreviewPanel.IsSupported)
			{
				List<Attachment> attachmentsFromAttachmentIds = getAttachmentsFromAttachmentIds(string.Join(';', selectedAttachmentIDs));
				if (attachmentsFromAttachmentIds.Count != 0 && global::MailClient.UI.Mail.CommonOperations.PreviewAttachments(GetDialogOwner(), attachmentsFromAttachmentIds))
				{
					return true;
				}
			}
			return false;
		}
	}
}
