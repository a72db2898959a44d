/*
 * Context-menu handlers for the message-detail view: the address menu, the attachment menu and the
 * per-message actions menu. Each menu stores its target in its Tag, either a message id string or,
 * for the address menu, a tuple of address type, message id and address. Attachment commands first
 * run getSelectedAttachmentIDs in the embedded browser and do their work in the callback that
 * receives the ID string. menuActions_Opening captures the target mail item in
 * contextMenuMailItem, and the watch-for-reply handlers later act on that item.
 */
using MailClient.Utils;
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls;
using MailClient.Mail;
using MailClient.Resources.UI;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Forms;
using MailClient.UI.Mail;

namespace MailClient.UI.Controls.ControlMessageDetail
{
	partial class ControlMessageDetail
	{
		/// <summary>
		/// Works out the new not-replied notification time from whichever item raised the event.
		/// The two pick-date items open a dialog, and cancelling it leaves the item unchanged. Any
		/// other item carrying a Tag has the Tag turned into a time by Reminders.Common. Any other
		/// sender leaves the time null, which clears the watch.
		/// </summary>
		private void menuItem_Context_WatchForNotRepliedSetTime(object sender, EventArgs e)
		{
			DateTime? notifyTimeWhenNotReplied = null;

			if (sender == menuItem_Context_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime ||
				sender == menuItem_Actions_WatchForReply_NotifyWhenNotReplied_WatchForReplyNotifyPickDateAndTime)
			{
				using (formDateTimeSelect form = new formDateTimeSelect(formDateTimeSelect.DateTimeSelectFormMode.WatchForReplyNotifyWhenNotReplied))
				{
					if (form.ShowDialog(GetDialogOwner()) == DialogResult.OK)
					{
						// The picked local time is stored as UTC.
						notifyTimeWhenNotReplied = form.SelectedDate.ToUniversalTime();
					}
					else
						return;
				}
			}
			else if (((ToolStripItem)sender)?.Tag != null)
			{
				var tag = ((ToolStripItem)sender).Tag;
				notifyTimeWhenNotReplied = Reminders.Common.GetNotifyTimeWhenNotRepliedFromOption(tag);
			}

			// The licensing check runs only when a time is being set, so clearing the watch is
			// never blocked.
			if (notifyTimeWhenNotReplied.HasValue && MailClient.Program.LicensingManager.IsFeatureRestricted(this, Licensing.Restrictions.FeatureRestriction.RestrictedFeature.WatchForReply))
				return;

			// contextMenuMailItem is the item captured when the actions menu opened.
			contextMenuMailItem.NotifyWhenNotReplied = notifyTimeWhenNotReplied;

			// Every mail main form shows the unanswered watch-for-reply folder when a watch is
			// set, and otherwise hides it if it has become empty.
			foreach (formMain form in UIUtils.FindMainForms(ItemType.Mail))
			{
				if (notifyTimeWhenNotReplied.HasValue)
					form.ShowSpecialFolder(SpecialFolderType.MailWatchForReplyUnanswered);
				else
					form.HideSpecialFolderIfEmpty(SpecialFolderType.MailWatchForReplyUnanswered);
			}
		}

		private void menuItem_Context_WatchForReply_StopWatching_Click(object sender, EventArgs e)
		{
			// Nothing is selected when the menu opened on a message without a mail item.
			if (contextMenuMailItem == null)
				return;

			contextMenuMailItem.ClearNotifications();

			foreach (formMain form in UIUtils.FindMainForms(ItemType.Mail))
			{
				form.HideSpecialFolderIfEmpty(SpecialFolderType.MailWatchForReplyUnanswered);
			}
		}

		private void menuItem_Address_SendMail_Click(object sender, EventArgs e)
		{
			// The address menu's Tag tuple holds the address type, the message id and the clicked
			// address.
			MailAddress address = (menuAddress.Tag as Tuple<string, string, MailAddress>).Item3;

			UIUtils.ShowNewMessage(address, UIUtils.FindMainForm(this));
		}

		private void menuItem_Address_AddContact_Click(object sender, EventArgs e)
		{
			MailAddress address = (menuAddress.Tag as Tuple<string, string, MailAddress>).Item3;

			UI.Contacts.CommonOperations.ShowContactFromMailAddress(this, address);
		}

		private void menuItem_Address_AddAllContacts_Click(object sender, EventArgs e)
		{
			var tags = menuAddress.Tag as Tuple<string, string, MailAddress>;

			// Item1 picks which envelope list to use and Item2 picks the message. The callback
			// then creates contacts from the whole list.
			performAllMailAddressesAction(tags.Item1, tags.Item2, addresses =>
			{
				UI.Contacts.CommonOperations.CreateContactInFolder(this, addresses);
			});
		}

		private void menuItem_Address_CopyName_Click(object sender, EventArgs e)
		{
			// Any exception here is swallowed, including one from a Tag that is not the expected
			// tuple, so the menu command fails silently.
			try
			{
				MailAddress address = (menuAddress.Tag as Tuple<string, string, MailAddress>).Item3;

				MailClient.Common.UI.CommonUIUtils.SetTextToClipboard(address.Name);
			}
			catch
			{
			}
		}

		private void menuItem_Address_CopyAddress_Click(object sender, EventArgs e)
		{
			try
			{
				MailAddress address = (menuAddress.Tag as Tuple<string, string, MailAddress>).Item3;

				MailClient.Common.UI.CommonUIUtils.SetTextToClipboard(address.Address);
			}
			catch
			{
			}
		}

		private void menuItem_Address_CopyAllAddresses_Click(object sender, EventArgs e)
		{
			var tags = menuAddress.Tag as Tuple<string, string, MailAddress>;

			performAllMailAddressesAction(tags.Item1, tags.Item2, addresses =>
			{
				// The cached builder must be released through GetStringAndRelease. Addresses are
				// comma-joined, for example "a@x" and "b@y" become "a@x, b@y".
				var sb = MailClient.Utils.Text.StringBuilderCache.Acquire();

				foreach (var address in addresses)
				{
					if (sb.Length > 0)
						sb.Append(", ");

					sb.Append(address.Address);
				}

				string text = MailClient.Utils.Text.StringBuilderCache.GetStringAndRelease(sb);

				try
				{
					MailClient.Common.UI.CommonUIUtils.SetTextToClipboard(text);
				}
				catch
				{
				}
			});
		}

		private void menuItem_Address_CommunicationHistory_Click(object sender, EventArgs e)
		{
			MailAddress address = (menuAddress.Tag as Tuple<string, string, MailAddress>).Item3;

			// A matching contact is preferred, and the history form falls back to the raw address
			// (possibly null) when none is found.
			Storage.Application.Contact.ContactItem contact = null;
			if (address != null)
				contact = findContact(address);

			Forms.formCommunicationHistory form;
			if (contact != null)
				form = new Forms.formCommunicationHistory(contact);
			else
				form = new Forms.formCommunicationHistory(address);

			form.Show(this);
		}

		private void menuItem_Address_AttachmentHistory_Click(object sender, EventArgs e)
		{
			MailAddress address = (menuAddress.Tag as Tuple<string, string, MailAddress>).Item3;

			Storage.Application.Contact.ContactItem contact = null;
			if (address != null)
				contact = findContact(address);

			Forms.formAttachmentHistory form;
			if (contact != null)
				form = new Forms.formAttachmentHistory(contact);
			else
				form = new Forms.formAttachmentHistory(address);

			form.Show(this);
		}

		private void menuItem_Address_CreateFilterFrom_Click(object sender, EventArgs e)
		{
			var tags = menuAddress.Tag as Tuple<string, string, MailAddress>;
			// Both the Tag tuple and a resolvable message are required. If
			// TryGetServerRulesAccount yields no account, nothing is composed.
			if (tags != null && tryGetMail(tags.Item2, out var mailInfo))
			{
				if (Rules.Common.TryGetServerRulesAccount(ParentForm, mailInfo.MailItem?.GetMailAccount(), out var account))
					UI.Mail.CommonOperations.ComposeRuleFromEmails(ParentForm, account, tags.Item3);
			}
		}

		private void menuItem_Address_Copy_Click(object sender, EventArgs e)
		{
			// Copies whatever is currently selected in the browser page.
			webBrowser.Copy(); 
		}

		private void menuItem_Address_SelectAll_Click(object sender, EventArgs e)
		{
			// The script runs only once the page has defined isLoaded. It selects the date_text
			// element containing the current focus, found with findParent, or else the first
			// date_text element. If there is none, the selection is replaced by an empty range.
			const string script = @"
				if (typeof(isLoaded) !== 'undefined') {
					var selection = document.getSelection();
					var range = document.createRange();
					var node;
					if (selection.focusNode)
						node = findParent(selection.focusNode, 'date_text');

					if (node == null)
						node = document.getElementsByClassName('date_text')[0]

					if (node != null)
						range.selectNode(node);

					selection.removeAllRanges();
					selection.addRange(range);
				}
			";

			ExecuteJavaScriptWithTestAssert(script);
		}

		/// <summary>
		/// Starts from the currently shown message and switches to the one named by messageId when
		/// tryGetMail resolves it. "to", "cc" and "bcc" select those envelope lists, and any other
		/// type yields a one-element array holding From. When no message is available, the action
		/// is not called.
		/// </summary>
		private void performAllMailAddressesAction(string addressType, string messageId, PerformAllMailAddressesDelegate action)
		{
			MessageDisplayInfo displayInfo = currentMessageInfo;
			if (tryGetMail(messageId, out var mailInfo))
				displayInfo = mailInfo;

			if (displayInfo != null)
			{
				ICollection<MailAddress> addresses;
				switch (addressType)
				{
					case "to":
						addresses = displayInfo.MailEnvelope.To;
						break;
					case "cc":
						addresses = displayInfo.MailEnvelope.CC;
						break;
					case "bcc":
						addresses = displayInfo.MailEnvelope.Bcc;
						break;
					default:
						addresses = new MailAddress[] { displayInfo.MailEnvelope.From };
						break;
				}

				action(addresses);
			}
		}

		/// <summary>
		/// The address menu closing without a Tag skips clearing. Otherwise the page selection is
		/// cleared from a thread-pool work item, so the handler does not wait for the script call.
		/// </summary>
		private void contextMenu_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (sender == menuAddress)
			{
				if (menuAddress.Tag == null)
					return;
			}

			ThreadPool.QueueUserWorkItem((state) =>
			{
				ExecuteJavaScriptWithTest("document.getSelection().removeAllRanges();");
			});
		}

		private void menuItemOpenAttachments_Click(object sender, EventArgs e)
		{
			// The callback's first argument is the ID string of the attachments selected in the
			// page. The using block disposes the argument list after the work is done.
			Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.MessageDelegate attachmentsDelegate = (message) =>
			{
				using (var args = message.Arguments)
				{
					var attachment = getAttachmentsFromAttachmentIds(args.GetString(0));
					var mailInfo = getMailDisplayInfoFromAttachmentIds(args.GetString(0));

					// A single selection uses OpenAttachment, and any other count goes to
					// OpenAttachments. The sender address is null when the message cannot be found
					// from the IDs.
					if (attachment.Count == 1)
					{
						UI.Mail.CommonOperations.OpenAttachment(ParentForm, attachment[0], mailInfo?.MailEnvelope.From.Address, null);
					}
					else
						UI.Mail.CommonOperations.OpenAttachments(ParentForm, attachment, mailInfo?.MailEnvelope.From.Address);
				}
			};

			webBrowser.EvaluateJavaScript("if (typeof(getSelectedAttachmentIDs) !== 'undefined') getSelectedAttachmentIDs();", attachmentsDelegate);
		}

		private void menuItemPreviewAttachments_Click(object sender, EventArgs e)
		{
			PreviewSelectedAttachments();
		}

		private void menuItemSaveAttachments_Click(object sender, EventArgs e)
		{
			Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.MessageDelegate attachmentsDelegate = (message) =>
			{
				using (var args = message.Arguments)
				{
					var attachment = getAttachmentsFromAttachmentIds(args.GetString(0));

					// Same single-versus-many split as opening, but through save dialogs owned by
					// this control's dialog owner.
					if (attachment.Count == 1)
					{
						UI.Mail.CommonOperations.SaveAttachment(this.GetDialogOwner(), attachment[0], null);
					}
					else
						UI.Mail.CommonOperations.SaveAttachments(this.GetDialogOwner(), attachment);
				}
			};

			webBrowser.EvaluateJavaScript("if (typeof(getSelectedAttachmentIDs) !== 'undefined') getSelectedAttachmentIDs();", attachmentsDelegate);

		}

		private void menuItemCopyAttachments_Forward(object sender, EventArgs e)
		{
			Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.MessageDelegate attachmentsDelegate = (message) =>
			{
				using (var args = message.Arguments)
				{
					var attachments = getAttachmentsFromAttachmentIds(args.GetString(0));

					// URI-based attachments are first saved into temporary files. Any that fail to
					// save are skipped and left out of the new message.
					var uriAttachments = attachments.OfType<UriAttachment>().ToList();
					List<string> temporaryFiles = new List<string>();
					if (uriAttachments.Count > 0)
					{
						foreach (var uriAttachment in uriAttachments)
						{
							try
							{
								string temporaryFileName = TemporaryFilesManager.GetTemporaryFileName(uriAttachment.FileName);

								UI.Mail.CommonOperations.SaveAttachment(this, uriAttachment, temporaryFileName, null);

								temporaryFiles.Add(temporaryFileName);
							}
							catch
							{
							}
						}
					}

					// The new message gets the temporary files as file attachments, and the
					// remaining non-URI attachments are added as they are.
					var formNewMail = Forms.formSendMail.CreateNewWithAttachments(string.Empty, temporaryFiles);
					formNewMail.AddAttachments(attachments.Where(a => !(a is UriAttachment)));
					formNewMail.Show();
				}
			};

			webBrowser.EvaluateJavaScript("if (typeof(getSelectedAttachmentIDs) !== 'undefined') getSelectedAttachmentIDs();", attachmentsDelegate);
		}

		private void menuItemCopyAttachments_Click(object sender, EventArgs e)
		{
			Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.MessageDelegate attachmentsDelegate = (message) =>
			{
				using (var args = message.Arguments)
				{
					string attachmentIds = args.GetString(0);
					var attachments = getAttachmentsFromAttachmentIds(attachmentIds);
					var mail = getMailDisplayInfoFromAttachmentIds(attachmentIds)?.Mail;

					// The data object carries the attachments and, when found, the source mail. A
					// clipboard ExternalException is ignored.
					var dataObject = UI.DataObjects.MailAttachmentDataObject.Create(attachments, mail);
					try
					{
						Clipboard.SetDataObject(dataObject);
					}
					catch (System.Runtime.InteropServices.ExternalException)
					{
					}
				}
			};

			webBrowser.EvaluateJavaScript("if (typeof(getSelectedAttachmentIDs) !== 'undefined') getSelectedAttachmentIDs();", attachmentsDelegate);

		}

		private void menuItemRemove_Click(object sender, EventArgs e)
		{
			Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx.MessageDelegate attachmentsDelegate = (message) =>
			{
				using (var args = message.Arguments)
				{
					// removeAttachments receives the raw ID string from the page.
					removeAttachments(args.GetString(0));
				}
			};

			webBrowser.EvaluateJavaScript("if (typeof(getSelectedAttachmentIDs) !== 'undefined') getSelectedAttachmentIDs();", attachmentsDelegate);
		}

		private void menuItemSelectAll_Click(object sender, EventArgs e)
		{
			// The Tag message id is spliced into the script call, and a null Tag becomes an empty
			// string argument.
			string scriptSelectAll = "selectAllAttachments('" + (menuAttachment.Tag as string) + "');";

			ExecuteJavaScriptWithTest(scriptSelectAll);
		}

		private void menuItemOpenAllAttachments_Click(object sender, EventArgs e)
		{
			if (tryGetMail(menuAttachment.Tag as string, out var mailInfo))
			{
				// A Yes/No warning must be confirmed before every attachment of the message is
				// opened.
				if (Common.UI.MessageBox.Show(GetDialogOwner(),
					Resources.UI.Controls_base.AreYouSureYouWantToOpenAllAttachemnts,
					Resources.UI.Controls_base.OpenAllAttachments,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					UI.Mail.CommonOperations.OpenAttachments(this.ParentForm, mailInfo.AttachmentIDs.Values, mailInfo?.MailEnvelope.From.Address);
				}
			}
		}

		private void menuItemSaveAllAttachments_Click(object sender, EventArgs e)
		{
			if (tryGetMail(menuAttachment.Tag as string, out var mailInfo))
			{
				UI.Mail.CommonOperations.SaveAttachments(this.GetDialogOwner(), mailInfo.AttachmentIDs.Values);
			}
		}

		/// <summary>
		/// Resolves the message from the Tag and records its mail item in contextMenuMailItem,
		/// which is null when the lookup fails or the message has no item. The later visibility and
		/// enabled states all derive from that field. readOnly is false when there is no item.
		/// </summary>
		private void menuActions_Opening(object sender, CancelEventArgs e)
		{
			if (tryGetMail(menuActions.Tag as string, out MailDisplayInfo mailInfo))
			{
				MailItem mailItem = mailInfo.MailItem;
				if (mailItem != null)
				{
					menuItem_Actions_CreateMeetingFromMessage.Enabled = !MailClient.Schedule.Imip.ImipProcessor.IsImipByHeader(mailInfo.Mail);
					menuItem_Actions_Flag.Checked = mailItem.Flagged;
					menuItem_Actions_SaveAttachments.Enabled = mailInfo.AttachmentIDs.Count > 0;
				}

				contextMenuMailItem = mailItem;
			}
			else
			{
				contextMenuMailItem = null;
			}

			bool readOnly = contextMenuMailItem?.Folder.IsReadOnly == true;

			// Archive is offered for archivable folders, or for Gmail all/label folders when the
			// item carries the "\Inbox" category.
			menuItem_Actions_MoveToArchive.Visible = contextMenuMailItem != null && (contextMenuMailItem.Folder.IsArchivableFolder() || (contextMenuMailItem.Folder.IsGmailAllOrLabelFolder() && contextMenuMailItem.CategoryNames.Contains("\\Inbox")));

			menuItem_Actions_Tag.RefreshState();

			bool isWatchForReply = contextMenuMailItem?.Flags.HasFlag(Storage.Mail.MailFlags.WatchForReply) == true;
			menuItem_Actions_SendLater.Visible = contextMenuMailItem?.CanChangeSendAfter == true && readOnly == false;
			menuItem_Actions_WatchForReply.Visible = isWatchForReply && readOnly == false;
			menuItem_Actions_Forward_Resend.Visible = isWatchForReply;
			// One value drives both the unsnooze item and its separator: shown only for an item
			// that was ever snoozed in a writable folder.
			menuItem_Actions_Snooze_Unsnooze.Visible = (menuItem_Actions_Snooze_Separator2.Visible = contextMenuMailItem?.EverSnoozed == true && readOnly == false);
			menuItem_Actions_Snooze.Visible = !isWatchForReply && readOnly == false;
			bool canOpenOriginal = (menuItem_Actions_OpenDraft.Visible = (separator_Actions_OpenDraft.Visible = contextMenuMailItem?.Flags.HasFlag(Storage.Mail.MailFlags.Draft) == true));
			// This whole group of items and separators appears exactly when a mail item is
			// present.
			menuItem_Actions_Flag.Visible = menuItem_Actions_MarkAsRead.Visible = menuItem_Actions_MarkAsUnread.Visible = menuItem_Actions_Delete.Visible = menuItem_Actions_MoveToFolder.Visible = menuItem_Actions_CopyToFolder.Visible = menuItem_Actions_Separator3.Visible = menuItem_Actions_Format.Visible = menuItem_Actions_SeparatorFormat.Visible = menuItem_Actions_EditNote.Visible = menuItem_Actions_Tag.Visible = menuItem_Actions_Separator2.Visible = contextMenuMailItem != null;
			// Collapse and expand appear only when more than one message is loaded, for example
			// two messages in allMessages.
			menuItem_Actions_CollapseAll.Visible = menuItem_Actions_ExpandAll.Visible = menuItem_Actions_Separator7.Visible = contextMenuMailItem != null && allMessages.Count > 1;
			menuItem_Actions_Flag.Enabled = menuItem_Actions_Snooze.Enabled = menuItem_Actions_Delete.Enabled = menuItem_Actions_MoveToFolder.Enabled = menuItem_Actions_Tag.Enabled = !readOnly;
			menuItem_Actions_MarkAsRead.Enabled = !readOnly && contextMenuMailItem?.IsUnread == true;
			menuItem_Actions_MarkAsUnread.Enabled = !readOnly && contextMenuMailItem?.IsUnread == false;

			// With no item, isWatchForReply is false and readOnly is false, so the line above
			// would have made Snooze visible; this hides it again.
			if (contextMenuMailItem == null)
			{
				menuItem_Actions_Snooze.Visible = menuItem_Actions_WatchForReply.Visible = false;
			}

			// A null account is passed through when there is no item.
			if (Program.MailClassificationFeature.ReclassificationEnabledForAccount(contextMenuMailItem?.Account, false))
			{
				menuItem_Actions_Classification.Visible = true;
			}
			else
			{
				menuItem_Actions_Classification.Visible = false;
			}

			this.UpdateRulesMenuItem(menuItem_Actions_CreateRuleFromMessage, menuActions.Tag as string);

			// The note item reads Edit Note when the item already has notes, and Add Note
			// otherwise, including when there is no item.
			menuItem_Actions_EditNote.Text = contextMenuMailItem?.HasNotes == true ? Resources.UI.Controls_base.EditNote : Resources.UI.Controls_base.AddNote;

			menuItem_Actions_Translate.Visible = MailClient.Program.Settings.EnableMessageTranslating && MailClient.Program.LicensingManager.CanOfferTranslate() && contextMenuMailItem != null;

			// Both AI reply items require the branding AI feature and the user setting, and
			// neither depends on the selected item.
			menuItem_Actions_Reply_ReplyWithAI.Visible = MailClient.BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && MailClient.Program.Settings.EnableArtificialIntelligence;
			menuItem_Actions_ReplyAll_ReplyWithAI.Visible = MailClient.BrandingUtils.Features.HasFlag(ApplicationFeatures.AI) && MailClient.Program.Settings.EnableArtificialIntelligence;
		}


		private void menuItem_Actions_EditNote_Click(object sender, EventArgs e)
		{
			// Opens the note editor only when the message resolves to a mail item.
			if (tryGetMail(menuActions.Tag as string, out var mailInfo))
			{
				if (mailInfo.MailItem != null)
					Forms.FormEditNote.Show(GetDialogOwner(), mailInfo.MailItem);
			}
		}

		private void menuItem_Actions_Translate_Click(object sender, EventArgs e)
		{
			this.TranslateWithLanguageSelection(menuActions.Tag as string);
		}
	}
}
