/*
 * Handles the message-detail control's context-menu commands. These cover copying or saving a
 * right-clicked image, copying a link or adding it to contacts, zooming, finding, web search, and
 * message actions such as reply, forward, move, delete, snooze, send-later and watch-for-reply.
 * Most message handlers read a message id stored as a string in menuContext.Tag (or
 * menuActions.Tag) and pass it to an action method of the same partial class. Browser handlers
 * read contextMenuParams, while the snooze, send-later and watch-for-reply handlers act on
 * contextMenuMailItem. Drop-down opening handlers rebuild item text, tags and visibility each time
 * a submenu opens, and the matching click handlers read those values back.
 */
using BaseCommonOperations = MailClient.UI.Mail.BaseCommonOperations;
using SnoozeOptions = MailClient.Reminders.Common.SnoozeOptions;
using MailNotificationNotifyWhenNotRepliedOptions = MailClient.Reminders.Common.MailNotificationNotifyWhenNotRepliedOptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI;
using MailClient.Mail;
using static MailClient.Reminders.Common;
using MailClient.Resources.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Views;
using MailClient.UI.Mail;
using static MailClient.UI.Mail.CommonOperations;
using MailClient.UI.Forms;
using MailClient.UI.Commands;
using MailClient.Utils;
using MailClient.UI.Categories;
using MailClient.Widget;
using InternetProtocol;
using MailClient.Common;
using MailClient.Licensing;
using MailClient.Licensing.Restrictions;
using MailClient.Protocols.AI;

namespace MailClient.UI.Controls.ControlMessageDetail
{
	public partial class ControlMessageDetail : AutomationViewUserControl, IUIDispatcher, ICategoryGroupEditable
	{
		#region Context menus
		private void menuItem_Context_CopyImageToClipboard_Click(object sender, EventArgs e)
		{
			// Both the params and the image source URL must be present; otherwise the click does
			// nothing.
			if (contextMenuParams != null && contextMenuParams.SourceUrl != null)
			{
				// The image URL may be relative, so it is resolved against the URL of the frame it
				// appeared in before a handler is requested. A null handler means the command
				// silently does nothing.
				var imageHandler = ImageHandlerFactory.GetImageHandler(MsgProtocol.CreateAbsoluteUrl(contextMenuParams.FrameUrl, contextMenuParams.SourceUrl));
				if (imageHandler != null)
				{
					try
					{
						var dataStream = imageHandler.GetDataStream();
						if (dataStream != null)
						{
							try
							{
								// Decoding runs inside a long-operation form captioned with the
								// Copy resource. The clipboard write goes through SafeInvoke
								// because Windows Forms clipboard access needs the control's STA
								// UI thread.
								FormLongOperation.InitOperation(Controls_base.Copy, () =>
								{
									var image = Image.FromStream(dataStream);
									this.SafeInvoke(() => Clipboard.SetImage(image));
								});
							}
							catch (ExternalException)
							{
								// This can happen if the image is too big. Nothing helps to show something.
							}
							finally
							{
								// The stream is handed back to the handler in finally, so it is
								// closed whether the copy succeeds, hits the swallowed
								// ExternalException, or throws something else.
								imageHandler.CloseDataStream(dataStream);
							}
						}
					}
					catch (Exception ex)
					{
						// Walks to the innermost exception so the message box shows the root cause
						// rather than a wrapping exception's text.
						while (ex.InnerException != null)
							ex = ex.InnerException;

						MailClient.Common.UI.MessageBox.Show(string.Format(MailClient.Resources.UI.Forms.ErrorWhenProcessingImage, ex.Message), MailClient.Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
		}


		private void menuItem_Context_SaveImageAs_Click(object sender, EventArgs e)
		{
			if (contextMenuParams != null && contextMenuParams.SourceUrl != null)
			{
				var imageHandler = ImageHandlerFactory.GetImageHandler(MsgProtocol.CreateAbsoluteUrl(contextMenuParams.FrameUrl, contextMenuParams.SourceUrl));
				if (imageHandler != null)
				{
					try
					{
						// Besides suggesting a file name, the helper may return css; when css is
						// non-null it is what gets written, otherwise the handler's own data is
						// saved.
						var fileName = TryGetFileNameForImage(imageHandler, out var css);
						using (var sfd = new System.Windows.Forms.SaveFileDialog())
						{
							var ext = System.IO.Path.GetExtension(fileName);
							sfd.FileName = fileName;
							// With an extension of ".png" the filter becomes
							// "*.png|*.png|*.*|*.*", giving two choices: the image's own type and
							// all files. With no extension, ext is empty and the first entry
							// becomes "*|*".
							sfd.Filter = "*" + ext + "|*" + ext + "|*.*|*.*";
							// Restores the process current directory after the dialog closes, so
							// browsing in the dialog does not change relative paths used
							// elsewhere.
							sfd.RestoreDirectory = true;
							sfd.DefaultExt = ext;
							if (sfd.ShowDialog(GetDialogOwner()) == System.Windows.Forms.DialogResult.OK)
							{
								if (css != null)
									SaveImageToFile(css, sfd.FileName);
								else
									SaveImageToFile(imageHandler, sfd.FileName);
							}
						}
					}
					catch (Exception ex2)
					{
						// Any failure from naming, the dialog or the save is reported with the
						// outer exception's message only, unlike the copy path, which unwraps
						// inner exceptions.
						MailClient.Common.UI.MessageBox.Show(ex2.Message, MailClient.Resources.UI.Mail.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
			}
		}


		private void menuItem_Context_CopyLinkAddress_Click(object sender, EventArgs e)
		{
			if (contextMenuParams != null)
			{
				// The link is resolved with an empty base. A null LinkUrl leaves link null, so
				// nothing is copied.
				string link = contextMenuParams.LinkUrl != null ? MsgProtocol.CreateAbsoluteUrl("", contextMenuParams.LinkUrl) : null;

				// extract only the e-mail (without mailto:)
				if (!string.IsNullOrEmpty(link))
				{
					// Removes the lowercase "mailto:" prefix so only the address part is copied.
					// This check is case-sensitive, unlike the one in the Add to contacts handler.
					if (link.StartsWith("mailto:"))
						link = link.Substring("mailto:".Length);

					// Re-checked because a bare "mailto:" leaves an empty string, and nothing
					// should be put on the clipboard then.
					if (!string.IsNullOrEmpty(link))
					{
						CommonUIUtils.SetTextToClipboard(link);
					}
				}
			}
		}


		private void menuItem_Context_ZoomIncrease_Click(object sender, EventArgs e)
		{
			this.ZoomIn();
		}


		private void menuItem_Context_ZoomDecrease_Click(object sender, EventArgs e)
		{
			this.ZoomOut();
		}


		private void menuItem_Context_ZoomOriginal_Click(object sender, EventArgs e)
		{
			this.ZoomReset();
		}


		private void menuItem_Context_Find_Click(object sender, EventArgs e)
		{
			this.Find();
		}


		private void menuItem_Context_SearchOnWeb_Click(object sender, EventArgs e)
		{
			if (contextMenuParams != null && !contextMenuParams.SelectionText.IsNullOrEmpty())
			{
				// The selection is percent-encoded before being appended as the query, so "a b&c"
				// becomes "a%20b%26c" and cannot break the URL.
				UIUtils.OpenUrl("https://google.com/search?q=" + Uri.EscapeDataString(contextMenuParams.SelectionText));
			}
		}


		private void menuItem_Context_AddToContacts_Click(object sender, EventArgs e)
		{
			// Uses the unfiltered link URL and unescapes it first, so encoded characters such as
			// %40 are readable before the address is parsed. The "mailto:" prefix is stripped
			// case-insensitively.
			if (contextMenuParams != null && !string.IsNullOrEmpty(contextMenuParams.UnfilteredLinkUrl))
			{
				string rawEmail = Uri.UnescapeDataString(contextMenuParams.UnfilteredLinkUrl);
				if (!string.IsNullOrEmpty(rawEmail) && rawEmail.StartsWith("mailto:", StringComparison.CurrentCultureIgnoreCase))
				{
					rawEmail = rawEmail.Substring("mailto:".Length);
				}

				// Only the first parsed address is shown as a contact. If parsing fails or yields
				// no addresses, nothing happens.
				if (MailAddressCollection.TryParseFromDisplay(rawEmail, out var maddr) && maddr.Count > 0)
				{
					MailClient.UI.Contacts.CommonOperations.ShowContactFromMailAddress(this, maddr[0]);
				}
			}
		}


		private void menuItem_Context_EditNote_Click(object sender, EventArgs e)
		{
			MailDisplayInfo messageInfo;
			// The message is looked up by the id in the context menu's tag and must have a mail
			// item before the note editor opens.
			if (this.tryGetMail(menuContext.Tag as string, out messageInfo) && messageInfo.MailItem != null)
			{
				FormEditNote.Show((IWin32Window)this.GetDialogOwner(), messageInfo.MailItem);
			}
		}


		private void menuItem_Context_Translate_Click(object sender, EventArgs e)
		{
			this.TranslateWithLanguageSelection(menuContext.Tag as string);
		}


		private void menuItem_Context_ViewHeader_Click(object sender, EventArgs e)
		{
			this.viewHeader(menuContext.Tag as string);
		}


		private void menuItem_Context_ViewSource_Click(object sender, EventArgs e)
		{
			this.viewSource(menuContext.Tag as string);
		}


		private void menuItem_Context_Reply_Click(object sender, EventArgs e)
		{
			this.reply(menuContext.Tag as string);
		}


		private void menuItem_Context_Reply_ReplyWithAI_Click(object sender, EventArgs e)
		{
			// The sender is passed on because its Tag carries the AI reply option that the shared
			// method reads.
			this.menuItem_ReplyWithAI(menuContext.Tag as string, MailActionType.ReplyWithAI, sender, e);
		}


		private void menuItem_Context_ReplyAll_Click(object sender, EventArgs e)
		{
			this.replyAll(menuContext.Tag as string);
		}


		private void menuItem_Context_ReplyAll_ReplyWithAI_Click(object sender, EventArgs e)
		{
			this.menuItem_ReplyWithAI(menuContext.Tag as string, MailActionType.ReplyAllWithAI, sender, e);
		}


		/// <summary>
		/// Shared by both reply-with-AI handlers. The AI licence check comes first; when the
		/// feature is restricted, the restriction dialog is shown and nothing else runs.
		/// </summary>
		private void menuItem_ReplyWithAI(string messageId, MailActionType action, object sender, EventArgs e)
		{
			if (Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.AI, false))
			{
				zaltaVikLicenseSource.ShowAIFeatureRestrictedDialog(this);

				return;
			}

			// Only ToolStripMenuItemEx senders are accepted, since their Tag is what gets
			// forwarded to PerformMailAction.
			if (!(sender is ToolStripMenuItemEx menuItemEx))
			{
				return;
			}

			string contactInfo = null;
			// Only the ReplyToContact option opens the contact picker. If the picker is cancelled,
			// the action still runs, with contactInfo left null.
			if (menuItemEx.Tag is ReplyWithAI && (ReplyWithAI)menuItemEx.Tag == ReplyWithAI.ReplyToContact)
			{
				using (var formSelectReceivers = new formSelectContact(formSelectContact.SelectContactType.ChooseContact, false))
				{
					if (formSelectReceivers.ShowDialog() == DialogResult.OK && formSelectReceivers.SelectedContact != null)
					{
						var selectedContact = formSelectReceivers.SelectedContact;
						// contactInfo is the display name followed by the primary email in
						// parentheses. A null display name becomes an empty string, so only "
						// (email)" is sent.
						contactInfo = selectedContact.Name.DisplayName ?? "";
						if (selectedContact.PrimaryEmail != null)
						{
							contactInfo += $" ({selectedContact.PrimaryEmail.Email})";
						}
					}
				}
			}

			this.PerformMailAction(messageId, action, menuItemEx.Tag, contactInfo);
		}


		private void ReplyWithQuickTextsContextOpening(object sender, EventArgs e)
		{
			ReplyWithQuickTextsOpeningWithAction(menuContext.Tag as string, MailActionType.ReplyWithQuickText, sender);
		}


		private void ReplyAllWithQuickTextsContextOpening(object sender, EventArgs e)
		{
			ReplyWithQuickTextsOpeningWithAction(menuContext.Tag as string, MailActionType.ReplyAllWithQuickText, sender);
		}


		private void ReplyWithQuickTextsActionsOpening(object sender, EventArgs e)
		{
			ReplyWithQuickTextsOpeningWithAction(menuActions.Tag as string, MailActionType.ReplyWithQuickText, sender);
		}


		private void ReplyAllWithQuickTextsActionsOpening(object sender, EventArgs e)
		{
			ReplyWithQuickTextsOpeningWithAction(menuActions.Tag as string, MailActionType.ReplyAllWithQuickText, sender);
		}


		/// <summary>
		/// Called each time a quick-text submenu opens, from either the context menu or the actions
		/// menu. The old items are cleared first so repeated openings do not accumulate duplicates.
		/// </summary>
		private void ReplyWithQuickTextsOpeningWithAction(string messageId, MailActionType action, object sender)
		{
			if (!(sender is ToolStripMenuItemEx toolStripMenuItemEx))
			{
				return;
			}

			toolStripMenuItemEx.DropDownItems.Clear();

			// Each generated item, when clicked, calls ReplyWithQuickText with the messageId and
			// action captured at opening time plus its own snippet.
			toolStripMenuItemEx.DropDownItems.AddRange(
				Program.Snippets.QuickTextMenuItems(quickText =>
					ReplyWithQuickText(
									   messageId: messageId,
									   action: action,
									   quickText: quickText
									  )
			  ));

			// When no quick texts exist, a single disabled placeholder item is added so the
			// submenu is not empty.
			if (toolStripMenuItemEx.DropDownItems.Count == 0)
			{
				var no_items = new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.NoQuickTextFound)
				{
					Enabled = false
				};
				toolStripMenuItemEx.DropDownItems.Add(no_items);
			}
		}


		private void ReplyWithQuickText(string messageId, MailActionType action, Snippet quickText)
		{
			this.PerformMailAction(messageId, action, quickText);
		}


		private void menuItem_Context_Forward_Click(object sender, EventArgs e)
		{
			this.forward(menuContext.Tag as string);
		}


		private void menuItem_Context_ForwardAsOriginal_Click(object sender, EventArgs e)
		{
			this.forwardAsOriginal(menuContext.Tag as string);
		}


		private void menuItem_Context_Resend_Click(object sender, EventArgs e)
		{
			this.Resend(menuContext.Tag as string);
		}


		private void menuItem_Context_ForwardAsAttachment_Click(object sender, EventArgs e)
		{
			this.forwardAsAttachment(menuContext.Tag as string);
		}


		private void menuItem_Context_FollowUp_Click(object sender, EventArgs e)
		{
			this.followUp(menuContext.Tag as string);
		}


		private void menuItem_Context_MarkAsRead_Click(object sender, EventArgs e)
		{
			this.markAsRead(menuContext.Tag as string);
		}


		private void menuItem_Context_MarkAsUnread_Click(object sender, EventArgs e)
		{
			this.markAsUnread(menuContext.Tag as string);
		}


		private void menuItem_Context_Print_Click(object sender, EventArgs e)
		{
			this.print(menuContext.Tag as string);
		}


		private void menuItem_Context_Delete_Click(object sender, EventArgs e)
		{
			this.delete(menuContext.Tag as string);
		}


		private void menuItem_Context_CreateMeetingFromMessage_Click(object sender, EventArgs e)
		{
			this.createMeeting(menuContext.Tag as string);
		}


		private void menuItem_Context_CreateTaskFromMessage_Click(object sender, EventArgs e)
		{
			this.createTask(menuContext.Tag as string);
		}


		private void menuItem_Context_Save_Click(object sender, EventArgs e)
		{
			this.saveas(menuContext.Tag as string);
		}


		private void menuItem_Context_SaveAttachments_Click(object sender, EventArgs e)
		{
			if (this.tryGetMail(menuContext.Tag as string, out var messageInfo))
			{
				MailClient.UI.Mail.CommonOperations.SaveAttachments(this.GetDialogOwner(), messageInfo.AttachmentIDs.Values);
			}
		}


		private void menuItem_Context_MoveToFolder_Click(object sender, EventArgs e)
		{
			this.moveOrCopyToFolder(menuContext.Tag as string, move: true, targetFolder: null);
		}


		private void menuItem_Context_MoveToJunk_Click(object sender, EventArgs e)
		{
			// The top-level junk item behaves exactly like its plain "move to junk" sub-item,
			// without blacklisting.
			this.menuItem_Context_MoveToJunk_MoveToJunk_Click(sender, e);
		}


		private void menuItem_Context_MoveToJunk_MoveToJunk_Click(object sender, EventArgs e)
		{
			this.MoveToJunk(menuContext.Tag as string, MoveToSpamCommand.MoveToSpamType.MoveToSpam);
		}


		private void menuItem_Context_MoveToJunk_MoveAndBlacklistEmail_Click(object sender, EventArgs e)
		{
			this.MoveToJunk(menuContext.Tag as string, MoveToSpamCommand.MoveToSpamType.MoveToSpamAndBlacklistSender);
		}


		private void menuItem_Context_MoveToJunk_MoveAndBlacklistDomain_Click(object sender, EventArgs e)
		{
			this.MoveToJunk(menuContext.Tag as string, MoveToSpamCommand.MoveToSpamType.MoveToSpamAndBlacklistDomain);
		}


		private void menuItem_Context_MoveToArchive_Click(object sender, EventArgs e)
		{
			// Unlike its neighbours, this handler passes no message id from menuContext.Tag.
			this.MoveToArchive();
		}

		
		private void menuItem_Context_CopyToFolder_Click(object sender, EventArgs e)
		{
			this.moveOrCopyToFolder(menuContext.Tag as string, move: false, targetFolder: null);
		}


		/// <summary>
		/// Recomputed on every opening so the times reflect the current moment. Each item's Tag
		/// stores the DateTime that menuItem_Context_Snooze_Option_Click later passes to Snooze.
		/// </summary>
		private void menuItem_Context_Snooze_DropDownOpening(object sender, EventArgs e)
		{
			var snoozeLaterToday = Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.Later_Today);
			// Later Today, Later This Week and This Weekend are hidden whenever
			// GetSnoozeTimeFromOption returns no value for them.
			if (!snoozeLaterToday.HasValue)
			{
				menuItem_Context_Snooze_LaterToday.Visible = false;
			}
			else
			{
				menuItem_Context_Snooze_LaterToday.Visible = true;
				menuItem_Context_Snooze_LaterToday.Text = Resources.UI.Reminders.SnoozeButtonLaterToday + " (" + DateTimeUtils.ToDayAndTimeFormatString(snoozeLaterToday.Value) + ")";
				menuItem_Context_Snooze_LaterToday.Tag = snoozeLaterToday.Value;
			}

			// Tomorrow is always shown. GetValueOrDefault turns a missing value into DateTime's
			// default rather than hiding the item.
			var snoozeTomorrow = Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.Tomorrow).GetValueOrDefault();
			menuItem_Context_Snooze_Tomorrow.Text = Resources.UI.Reminders.SnoozeButtonTomorrow + " (" + DateTimeUtils.ToDayAndTimeFormatString(snoozeTomorrow) + ")";
			menuItem_Context_Snooze_Tomorrow.Tag = snoozeTomorrow;

			var snoozeLaterThisWeek = Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.Later_This_Week);
			if (!snoozeLaterThisWeek.HasValue)
			{
				menuItem_Context_Snooze_LaterThisWeek.Visible = false;
			}
			else
			{
				menuItem_Context_Snooze_LaterThisWeek.Visible = true;
				menuItem_Context_Snooze_LaterThisWeek.Text = Resources.UI.Reminders.SnoozeButtonLaterThisWeek + " (" + DateTimeUtils.ToDayAndTimeFormatString(snoozeLaterThisWeek.Value) + ")";
				menuItem_Context_Snooze_LaterThisWeek.Tag = snoozeLaterThisWeek.Value;
			}

			var snoozeThisWeekend = Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.This_Weekend);
			if (!snoozeThisWeekend.HasValue)
			{
				menuItem_Context_Snooze_ThisWeekend.Visible = false;
			}
			else
			{
				menuItem_Context_Snooze_ThisWeekend.Visible = true;
				menuItem_Context_Snooze_ThisWeekend.Text = Resources.UI.Reminders.SnoozeButtonThisWeekend + " (" + DateTimeUtils.ToDayAndTimeFormatString(snoozeThisWeekend.Value) + ")";
				menuItem_Context_Snooze_ThisWeekend.Tag = snoozeThisWeekend.Value;
			}

			// Next Week is handled the same way as Tomorrow: always visible, with a default
			// DateTime if no value is returned.
			var snoozeNextWeek = Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.Next_Week).GetValueOrDefault();
			menuItem_Context_Snooze_NextWeek.Text = Resources.UI.Reminders.SnoozeButtonNextWeek + " (" + DateTimeUtils.ToDayAndTimeFormatString(snoozeNextWeek) + ")";
			menuItem_Context_Snooze_NextWeek.Tag = snoozeNextWeek;
		}


		private void menuItem_Context_Snooze_Option_Click(object sender, EventArgs e)
		{
			// The item's Tag is cast back to DateTime?. A null Tag, or a sender that is not a
			// ToolStripItem, yields null, which Snooze handles as clearing the snooze.
			this.Snooze((DateTime?)(sender as ToolStripItem)?.Tag);
		}


		private void menuItem_Context_Snooze_PickDateAndTime_Click(object sender, EventArgs e)
		{
			// The picker starts at the Later Today time, falling back to Tomorrow when Later Today
			// has no value.
			var initialDate = Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.Later_Today);
			if (!initialDate.HasValue)
			{
				initialDate = Reminders.Common.GetSnoozeTimeFromOption(SnoozeOptions.Tomorrow);
			}

			using (var formDateTimeSelect = new formDateTimeSelect(global::MailClient.UI.Forms.formDateTimeSelect.DateTimeSelectFormMode.Snooze))
			{
				formDateTimeSelect.SelectedDate = initialDate.GetValueOrDefault();
				if (formDateTimeSelect.ShowDialog(this.GetDialogOwner()) == DialogResult.OK)
				{
					this.Snooze(formDateTimeSelect.SelectedDate);
				}
			}
		}


		private void Snooze(DateTime? snoozeUntil)
		{
			// The licence check applies only when setting a snooze time. Passing null (clearing a
			// snooze) skips the check.
			if (snoozeUntil != null && Program.LicensingManager.IsFeatureRestricted(this.GetDialogOwner(), FeatureRestriction.RestrictedFeature.Snooze, true))
			{
				return;
			}

			if (contextMenuMailItem == null)
				return;

			contextMenuMailItem.Snooze(snoozeUntil);
			// After the change, every main form either shows the Snoozed special folder, when a
			// time was set, or hides it if it is now empty, when the snooze was cleared.
			foreach (var mainForm in UIUtils.FindMainForms())
			{
				if (snoozeUntil.HasValue)
					mainForm.ShowSpecialFolder(SpecialFolderType.Snoozed);
				else
					mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.Snoozed);
			}
		}


		private void menuItem_Context_SendLater_SendNow_Click(object sender, EventArgs e)
		{
			// Send-now moves the scheduled send time to the current UTC time where the item allows
			// it, then asks the account manager to send for the item's account.
			if (contextMenuMailItem.CanChangeSendAfter)
			{
				BaseCommonOperations.ChangeSendDateTime(contextMenuMailItem, DateTime.UtcNow);
			}

			if (contextMenuMailItem.Account != null)
			{
				Program.AccountManager.Send(contextMenuMailItem.Account);
			}
		}


		private void menuItem_Context_SendLater_ChangeDateTime_Click(object sender, EventArgs e)
		{
			using (formDateTimeSelect formDateTimeSelect = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.DelayedSend))
			{
				if (formDateTimeSelect.ShowDialog(this) == DialogResult.OK)
				{
					// The dialog's local time is converted to UTC, consistent with DateTime.UtcNow
					// in the send-now handler. It is applied only if the send time can still be
					// changed.
					var selectedDateUTC = formDateTimeSelect.SelectedDate.ToUniversalTime();
					if (contextMenuMailItem.CanChangeSendAfter)
					{
						BaseCommonOperations.ChangeSendDateTime(contextMenuMailItem, selectedDateUTC);
					}
				}
			}
		}


		private void menuItem_Context_WatchForReply_DropDownOpening(object sender, EventArgs e)
		{
			var notifyWhenReplied = contextMenuMailItem.NotifyWhenReplied;
			var notifyWhenNotReplied = contextMenuMailItem.NotifyWhenNotReplied;

			// For NotifyWhenReplied, DateTime.MinValue marks an active watch. For
			// NotifyWhenNotReplied, null means no notification, MinValue is shown with the
			// "already notified" text, and any other value is a UTC time displayed in local time.
			menuItem_Context_WatchForReply_NotifyWhenReplied.Checked = notifyWhenReplied.HasValue && notifyWhenReplied.GetValueOrDefault() == DateTime.MinValue;
			menuItem_Context_WatchForReply_NotifyWhenNotReplied_NoNotification.Checked = notifyWhenNotReplied == null;
			menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Checked = notifyWhenNotReplied != null && notifyWhenNotReplied.Value != DateTime.MinValue;
			// Stop Watching and its separator appear only when at least one of the two settings
			// has a value.
			menuItem_Context_WatchForReply_Separator1.Visible =
				menuItem_Context_WatchForReply_StopWatching.Visible = notifyWhenReplied.HasValue || notifyWhenNotReplied.HasValue;
			if (notifyWhenNotReplied.HasValue)
			{
				menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Visible =
					menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Visible = true;

				menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Text =
					notifyWhenNotReplied.Value == DateTime.MinValue
						? Resources.UI.Forms.WatchForNotRepliedAlreadyNotified
						: DateTimeUtils.ToDayAndTimeFormatString(notifyWhenNotReplied.Value.ToLocalTime());
			}
			else
			{
				menuItem_Context_WatchForReply_NotifyWhenNotReplied_CurrentSetting.Visible =
					menuItem_Context_WatchForReply_NotifyWhenNotReplied_SeparatorCurrentSetting.Visible = false;
			}
		}


		private void menuItem_Context_WatchForReply_Click(object sender, EventArgs e)
		{
			// The Checked state was set when the submenu opened, so it reflects the state before
			// this click. Turning watching on requires the licence check; turning it off does not.
			if (!menuItem_Context_WatchForReply_NotifyWhenReplied.Checked && Program.LicensingManager.IsFeatureRestricted(this, FeatureRestriction.RestrictedFeature.WatchForReply, true))
			{
				return;
			}

			if (contextMenuMailItem == null)
				return;

			// Toggles the watch: MinValue turns it on, null turns it off. Every main form then
			// shows the WatchingForReply folder or hides it if empty.
			contextMenuMailItem.NotifyWhenReplied = !menuItem_Context_WatchForReply_NotifyWhenReplied.Checked ? DateTime.MinValue : (DateTime?)null;
			foreach (var mainForm in UIUtils.FindMainForms())
			{
				if (!menuItem_Context_WatchForReply_NotifyWhenReplied.Checked)
					mainForm.ShowSpecialFolder(SpecialFolderType.WatchingForReply);
				else
					mainForm.HideSpecialFolderIfEmpty(SpecialFolderType.WatchingForReply);
			}
		}

		private void menuItem_Context_WatchForReply_NotifyWhenNotReplied_DropDownOpening(object sender, EventArgs e)
		{
			var notifyWaitTimeSelect = MailNotificationNotifyWhenNotRepliedOptions.NotifyLaterToday;
			// The Later Today notify time is computed with DateTime.MinValue as the second
			// argument.
			var notifyNotRepliedUntil = Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(notifyWaitTimeSelect, DateTime.MinValue);

			// The Later Today item is shown only when the computed time's Day matches the Day of
			// DateTime.UtcNow. Only the day-of-month component is compared.
			if (notifyNotRepliedUntil.Day == DateTime.UtcNow.Day)
				menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Visible = true;
			else
				menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyLaterToday.Visible = false;
		}
		#endregion Context menus
	}
}
