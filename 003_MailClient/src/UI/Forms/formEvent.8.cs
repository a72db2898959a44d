/*
 * Drives the event form's online-meeting controls, adapts its fields to what the selected calendar
 * supports, and carries out the form's menu commands for replying, forwarding, saving, printing,
 * moving, deleting and spell checking. The current meeting mode is kept in formOnlineMeetingMode,
 * and SetOnlineMeetingFormMode turns it into toolbar states and layout column spans.
 * CheckUnsupportedFields reads the UnsupportedFields flags to hide or clear inputs and to rebuild
 * the Show-as list, while keeping the anythingChanged flag as it was. Commands that need the
 * edited data go through SaveDataToTempEvent or SaveDataToEvent callbacks. Commands that put the
 * description into a mail first fetch its HTML from the web browser through a callback.
 */
using HtmlAgilityPack;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.Mail;
using MailClient.Attachments;
using MailClient.Collections;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Interop;
using MailClient.Logging;
using MailClient.Mail;
using MailClient.Printing.Event;
using MailClient.Protocols.Gdata;
using MailClient.QuickActions;
using MailClient.Resources.UI;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Schedule;
using MailClient.UI.Attachments;
using MailClient.UI.Rules;
using MailClient.UI.Security;
using MailClient.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static MailClient.Common.UI.Controls.CefWebBrowserEx.CefWebBrowserEx;
using Attendee = MailClient.Schedule.Attendee.Attendee;

namespace MailClient.UI.Forms
{
	public partial class formEvent : BorderlessBaseFormWithToolbar
	{
		#region Online meeting
		/// <summary>
		/// Switches the form to online mode. If the provider combo has no entries, it opens the
		/// provider settings and then always falls back to in-person mode by calling that button's
		/// handler.
		/// </summary>
		private void stripButton_OnlineMeeting_Click(object sender, EventArgs e)
		{
			anythingChanged = true;
			formOnlineMeetingMode = OnlineMeetingMode.Online;
			SetOnlineMeetingFormMode();

			if (comboBox_OnlineMeetingProviders.DataGrid.ItemsCount == 0)
			{
				UIUtils.OpenOnlineMeetingProvidersSettings(true);
				stripButton_InPersonMeeting_Click(sender, e);
			}
		}

		/// <summary>
		/// Works as a toggle. A checked item is just unchecked, and its Tag keeps the earlier text.
		/// Otherwise the user is asked for a password, which is stored in Tag. The item ends up
		/// checked only if the input is not blank, and cancelling changes nothing.
		/// </summary>
		private void menuItem_OnlineMeetingProperties_SetCustomPassword_Click(object sender, EventArgs e)
		{
			if (menuItem_OnlineMeetingProperties_SetCustomPassword.Checked)
			{
				menuItem_OnlineMeetingProperties_SetCustomPassword.Checked = false;

				return;
			}

			using (var form =
					new FormInputBox(Controls_base.AttachmentsCloudAttachmentSetPassword, Controls_base.AttachmentsCloudAttachmentSetPassword, string.Empty, false))
			{
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					menuItem_OnlineMeetingProperties_SetCustomPassword.Checked = !string.IsNullOrWhiteSpace(form.Result);
					menuItem_OnlineMeetingProperties_SetCustomPassword.Tag = form.Result;
				}
			}
		}
		#endregion

		#region Event toolbar
		/// <summary>
		/// The toolbar buttons delegate to the matching menu handlers, so each command's logic
		/// lives in one place.
		/// </summary>
		private void stripButton_Reply_Click(object sender, EventArgs e) => menuItem_Menu_Event_Reply_Click(sender, e);

		private void menuItem_Reply_ReplyAll_Click(object sender, EventArgs e) => menuItem_Menu_Event_ReplyAll_Click(sender, e);

		private void stripButton_Forward_Click(object sender, EventArgs e) => menuItem_Menu_Event_Forward_Click(sender, e);

		private void menuItem_Forward_ForwardAsICal_Click(object sender, EventArgs e) => menuItem_Menu_Event_ForwardAsICal_Click(sender, e);

		/// <summary>
		/// Applies formOnlineMeetingMode to the form. ReadOnly hides both mode buttons,
		/// StandardEvent and Online check the matching button, and only Online shows the provider
		/// combo and properties button. For example, in Online mode the location controls span 1
		/// column next to the meeting panel; in StandardEvent mode the panel is hidden and they
		/// span 4.
		/// </summary>
		private void SetOnlineMeetingFormMode()
		{
			// visibility
			stripButton_StandardEvent.Visibility = formOnlineMeetingMode == OnlineMeetingMode.ReadOnly ? ToolStripItemVisibility.Never : ToolStripItemVisibility.Always;
			stripButton_OnlineMeeting.Visibility = stripButton_StandardEvent.Visibility;
			stripButton_StandardEvent.Checked = formOnlineMeetingMode == OnlineMeetingMode.StandardEvent;
			stripButton_OnlineMeeting.Checked = formOnlineMeetingMode == OnlineMeetingMode.Online;

			stripButton_OnlineMeetingProperties.Visibility =
					stripButton_OnlineMeeting.Checked
							? ToolStripItemVisibility.Always
							: ToolStripItemVisibility.Never;

			// Layout is suspended so the many visibility and span changes below cause a single
			// relayout at ResumeLayout.
			tableLayout_Main.SuspendLayout();

			// The join button and link label are used only when viewing a read-only event that
			// carries a meeting URI.
			bool isReadOnlyWithLink =
				formOnlineMeetingMode == OnlineMeetingMode.ReadOnly && evnt != null && evnt.OnlineMeetingUri != null;

			stripButton_JoinOnlineMeeting.Visibility = isReadOnlyWithLink
				? ToolStripItemVisibility.Always
				: ToolStripItemVisibility.Never;

			if (isReadOnlyWithLink)
			{
				// A link with the "zaltavik" scheme is still shown, but the join button stays
				// disabled for it.
				stripButton_JoinOnlineMeeting.Enabled = evnt.OnlineMeetingUri != null &&
				                                        evnt.OnlineMeetingUri.Scheme != "zaltavik";
			}
			else
			{
				stripButton_JoinOnlineMeeting.Enabled = false;
			}

			// The meeting panel serves two purposes: in Online mode it holds the provider picker,
			// and for a read-only event with a link it holds the clickable link. The label text
			// switches to match.
			tableLayoutOnlineMeeting.Visible = formOnlineMeetingMode == OnlineMeetingMode.Online || isReadOnlyWithLink;
			label_OnlineMeeting.Visible = tableLayoutOnlineMeeting.Visible;
			label_OnlineMeeting.Text = formOnlineMeetingMode == OnlineMeetingMode.Online
					? FormEventOnlineMeetingLabelText
					: FormEventOnlineLinkLabelText;

			comboBox_OnlineMeetingProviders.Visible = formOnlineMeetingMode == OnlineMeetingMode.Online;
			LinkLabelOnlineMeeting.Visible = isReadOnlyWithLink;

			// Location controls shrink to one column while the meeting panel is visible, and span
			// the full 4 columns otherwise.
			tableLayout_Main.SetColumnSpan(
					text_General_Location,
					tableLayoutOnlineMeeting.Visible ? 1 : 4);

			tableLayout_Main.SetColumnSpan(
					selectableLabel_ReadOnly_Location,
					tableLayoutOnlineMeeting.Visible ? 1 : 4);

			tableLayout_Main.SetColumnSpan(
					linkLabel_ReadOnly_Location,
					tableLayoutOnlineMeeting.Visible ? 1 : 4);

			tableLayoutOnlineMeeting.SetColumnSpan(comboBox_OnlineMeetingProviders, 3);

			tableLayoutOnlineMeeting.SetColumn(LinkLabelOnlineMeeting, 0);
			tableLayoutOnlineMeeting.SetColumnSpan(LinkLabelOnlineMeeting, 3);

			// Provider entries are refreshed on every mode change, before layout resumes.
			RefreshOnlineMeetingProviders(true);

			tableLayout_Main.ResumeLayout();
		}

		/// <summary>
		/// Does nothing when there is no event or the event has no meeting URI.
		/// </summary>
		private void stripButton_JoinOnlineMeeting_Click(object sender, EventArgs e)
		{
			if (evnt?.OnlineMeetingUri != null)
			{
				UIUtils.OpenUrl(evnt.OnlineMeetingUri);
			}
		}
		#endregion

		#region Check UnsupportedFields
		/// <summary>
		/// Opens the toolbar customisation dialog for the description editor's HTML toolbar items.
		/// </summary>
		private void text_General_Description_ToolBarCustomizeNeeded(object sender, EventArgs e)
		{
			using (FormEditToolStripItems form = new FormEditToolStripItems(new ToolStripItemsLoader[] { toolStripItemsLoader_HtmlEditor }))
			{
				form.ShowDialog(this);
			}
		}

		/// <summary>
		/// The attachments label is updated in every display mode. All other adjustments are
		/// skipped in read-only mode.
		/// </summary>
		private void CheckUnsupportedFields()
		{
			UnsupportedFields unsupportedFields = UnsupportedFields;
			SetAttachmentsLabel(!unsupportedFields.HasFlag(UnsupportedFields.Attachments),
					unsupportedFields.HasFlag(UnsupportedFields.NonFileAttachments));

			// other changes are not allowed in read only mode
			if (displayMode == DisplayMode.ReadOnly)
			{
				return;
			}

			tableLayout_Main.SuspendLayout();

			// Participants
			if (unsupportedFields.HasFlag(UnsupportedFields.Participants))
			{
				// When the calendar cannot store participants, the displayed contacts, attendee
				// list and organizer are dropped. schedulingChanged is set so the removal counts
				// as a scheduling change.
				controlDisplayContactContainer.Controls.Clear();
				attendees.Clear();
				organizer = null;

				schedulingChanged = true;
				tableLayout_Participants.Visible = label_Participants.Visible = false;
			}
			else
			{
				tableLayout_Participants.Visible = label_Participants.Visible = true;
			}

			// Private
			if (displayMode == DisplayMode.Editing)
			{
				// The Private checkbox is adjusted only while editing, and may be hidden again
				// further down for Google calendars.
				check_General_Private.Visible = !unsupportedFields.HasFlag(UnsupportedFields.Private);
			}

			// Reminder
			label_Reminder.Visible = combo_General_Reminder.Visible = !unsupportedFields.HasFlag(UnsupportedFields.Reminder);

			// Insert image
			if (text_General_Description.AllowImageInsertion &&
					unsupportedFields.HasFlag(UnsupportedFields.InsertImage))
			{
				text_General_Description.AllowImageInsertion = false;
			}

			// Tags and category
			bool tagsAllowed = !unsupportedFields.HasFlag(UnsupportedFields.Tags) &&
					!(displayMode == DisplayMode.ReadOnly);

			// Because read-only mode has already returned, tagsAllowed depends here only on the
			// Tags flag.
			if (formMode == FormMode.Advanced)
			{
				label_Category.Visible = combo_General_Category.Visible = tagsAllowed;
			}

			menuItem_Menu_Event_Tag.Visible = toolStripSeparator3.Visible = tagsAllowed;

			// Google visibility
			if (stripButtonEventFolders_Folder.SelectedFolder?.Account is GdataCalendarAccount &&
					displayMode == DisplayMode.Editing)
			{
				// Google calendars replace the Private checkbox with a visibility combo, shown
				// only in advanced mode.
				check_General_Private.Visible = false;
				label_Google_Visibility.Visible = combo_Google_Visibility.Visible =
						formMode == FormMode.Advanced;
			}
			else
			{
				label_Google_Visibility.Visible = combo_Google_Visibility.Visible = false;
			}

			// Form size is recalculated after all visibility changes above.
			setFormSize();

			// The dirty flag is saved here and restored below, so that rebuilding and reselecting
			// the Show-as list does not by itself mark the form as modified.
			bool _anythingChanged = anythingChanged;

			// Transparency
			ScheduleTransparency currentTransparency = ShowAsIndexToTransparency(combo_General_ShowAs.SelectedIndex);

			// The current transparency was read before clearing, so it can be reselected after the
			// list is rebuilt. transparencyIndexes maps each combo position to its transparency
			// value.
			combo_General_ShowAs.Items.Clear();
			transparencyIndexes.Clear();

			var supportedTransparency = SupportedTransparency();

			if (supportedTransparency != null)
			{
				// Item texts come from the form's own localised resources. For example, supported
				// values {Free, OutOfOffice} give index 0 → "combo_General_ShowAs.Items" and index
				// 1 → "combo_General_ShowAs.Items3". Any value not named in the switch uses
				// "Items2".
				ComponentResourceManager resources = new ComponentResourceManager(typeof(formEvent));
				int index = 0;

				foreach (var scheduleTransparency in supportedTransparency)
				{
					transparencyIndexes.Add(index, scheduleTransparency);

					string translationName;
					switch (scheduleTransparency)
					{
						case ScheduleTransparency.Free:
							translationName = "combo_General_ShowAs.Items";
							break;
						case ScheduleTransparency.Tentative:
							translationName = "combo_General_ShowAs.Items1";
							break;
						case ScheduleTransparency.OutOfOffice:
							translationName = "combo_General_ShowAs.Items3";
							break;
						default:
							translationName = "combo_General_ShowAs.Items2";
							break;
					}

					combo_General_ShowAs.Items.Add(resources.GetString(translationName));

					index++;
				}
			}
			else
			{
				// A null list of supported values means the default Show-as entries are used.
				FillDefaultTransparency();
			}

			combo_General_ShowAs.SelectedIndex = TransparencyToShowAsIndex(currentTransparency);

			if (!_anythingChanged)
			{
				anythingChanged = false;
			}

			tableLayout_Main.ResumeLayout();
		}
		#endregion

		#region Menu

		private MailAddress GetAttendeeMailAddress(Attendee attendee)
		{
			string address = attendee.AttendeeAddress.OriginalString;

			if (address.StartsWith("mailto:") &&
			    MailAddress.TryCreateFromDisplay(address.Substring(7),
					    out MailAddress mailAddress))
			{
				return mailAddress;
			}

			return null;
		}

		/// <summary>
		/// A lazy iterator. It yields nothing for a null list and skips attendees whose address
		/// cannot be parsed.
		/// </summary>
		private IEnumerable<MailAddress> GetAttendeesMailAddresses()
		{
			if (attendees == null)
			{
				yield break;
			}

			foreach (Attendee attendee in attendees)
			{
				MailAddress mailAddress = GetAttendeeMailAddress(attendee);

				if (mailAddress != null)
				{
					yield return mailAddress;
				}
			}
		}

		/// <summary>
		/// Returns null when the form has no folder.
		/// </summary>
		private MailAccount GetMailAccount()
		{
			return folder?.Account.GetBindingAccount<MailAccount>();
		}

		/// <summary>
		/// The subject comes from whichever summary control is visible: the editable text or the
		/// read-only label. When the description editor is shown, its HTML is fetched through a
		/// callback, and the mail window opens only inside that callback. A read-only view gets an
		/// empty body instead.
		/// </summary>
		private void CreateReply(IEnumerable<MailAddress> addresses)
		{
			string subject = BaseTextHelpers.GenerateReplySubject(
					text_General_Summary.Visible ? text_General_Summary.Text : selectableLabel_ReadOnly_Summary.Text,
					Program.Settings.SubjectRepliesStyleOptions);

			List<Attachment> attachments = evnt != null ? Attachments.CommonOperations.ConvertToMailAttachments(evnt) : new List<Attachment>();

			if (text_General_Description.Visible)
			{
				text_General_Description.WebBrowser.GetInnerHtml(innerHtmlText =>
				{
					formSendMail form = formSendMail.CreateNew(addresses, subject, innerHtmlText, GetMailAccount());

					if (attachments.Any())
					{
						form.AddAttachments(attachments);
					}

					form.Show();
				});
			}
			else
			{
				formSendMail form = formSendMail.CreateNew(addresses, subject, string.Empty, GetMailAccount());

				if (attachments.Any())
				{
					form.AddAttachments(attachments);
				}

				form.Show();
			}
		}

		#region File
		private void menuItem_Menu_File_Save_Click(object sender, EventArgs e)
		{
			// Saves into the event with an empty completion callback.
			SaveDataToEvent(a =>
			{
			});
		}

		private void menuItem_Menu_File_SaveAs_Click(object sender, EventArgs e)
		{
			// SaveDataToTempEvent builds an item from the current form data. A null item means
			// none could be built, so the command stops.
			SaveDataToTempEvent(item =>
			{
				if (item == null)
					return;

				Schedule.CommonOperations.SaveAs(this, item);
			});
		}

		private void menuItem_Menu_File_Print_Click(object sender, EventArgs e)
		{
			SaveDataToTempEvent(item =>
			{
				if (item == null)
					return;

				EventPrinter.Print(this, null, item, new
						EventTableView(), true);
			});
		}

		private void menuItem_Menu_File_Close_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion

		#region Event
		/// <summary>
		/// Replies only to the organizer. If there is no organizer, or its address is not a
		/// parsable mailto address, the mail opens with no recipients.
		/// </summary>
		private void menuItem_Menu_Event_Reply_Click(object sender, EventArgs e)
		{
			MailAddress senderAddress = organizer != null ? GetAttendeeMailAddress(organizer) : null;

			CreateReply(senderAddress != null ? new List<MailAddress> {senderAddress} : new List<MailAddress>());
		}

		/// <summary>
		/// The organizer comes first, followed by every attendee with a parsable address.
		/// </summary>
		private void menuItem_Menu_Event_ReplyAll_Click(object sender, EventArgs e)
		{
			List<MailAddress> addresses = new List<MailAddress>();

			MailAddress senderAddress = organizer != null ? GetAttendeeMailAddress(organizer) : null;

			if (senderAddress != null)
			{
				addresses.Add(senderAddress);
			}

			addresses.AddRange(GetAttendeesMailAddresses());

			CreateReply(addresses);
		}

		/// <summary>
		/// Events that cannot be forwarded as mail fall back to forwarding as iCalendar. The
		/// forward call returns a pair, and its second element, the mail form, is shown when not
		/// null.
		/// </summary>
		private void menuItem_Menu_Event_Forward_Click(object sender, EventArgs e)
		{
			if (evnt == null)
			{
				return;
			}

			if (evnt.CanForward())
			{
				formSendMail.CreateForwardFromEvent(null, evnt, false).Item2?.Show();
			}
			else
			{
				menuItem_Menu_Event_ForwardAsICal_Click(sender, e);
			}
		}

		/// <summary>
		/// Works on a temporary copy of the edited data. As in CreateReply, a visible description's
		/// HTML is fetched through a callback before forwarding.
		/// </summary>
		private void menuItem_Menu_Event_ForwardAsICal_Click(object sender, EventArgs e)
		{
			SaveDataToTempEvent(item =>
			{
				if (item == null)
					return;

				string subject = BaseTextHelpers.GenerateForwardSubject(text_General_Summary.Text,
					Program.Settings.SubjectForwardsStyleOptions);

				if (text_General_Description.Visible)
				{
					text_General_Description.WebBrowser.GetInnerHtml(innerHtmlText =>
					{
						MailClient.UI.Schedule.CommonOperations.ForwardAsiCal(new List<IScheduleObject>() {item},
							subject, innerHtmlText, GetMailAccount());
					});
				}
				else
				{
					Schedule.CommonOperations.ForwardAsiCal(new List<IScheduleObject>() {item}, subject, string.Empty,
						GetMailAccount());
				}
			});
		}

		private void menuItem_Menu_Event_SendEmail_Click(object sender, EventArgs e)
		{
			(formSendMail.CreateNew(GetAttendeesMailAddresses(), text_General_Summary.Text, string.Empty,
					GetMailAccount())).Show();
		}

		private void menuItem_Menu_Event_CopyToFolder_Click(object sender, EventArgs e) => MoveOrCopyToFolder(null, false);

		private void menuItem_Menu_Event_MoveToFolder_Click(object sender, EventArgs e) => MoveOrCopyToFolder(null, true);

		/// <summary>
		/// Acts only on events stored in a physical folder. A recurrence master or exception is
		/// added to the target as a nonrecurring copy. When moving, the original is then removed,
		/// Changed is cleared and the form closes. Other events are passed to the shared helper
		/// with targetFolder as given, which is null from these menu items.
		/// </summary>
		private void MoveOrCopyToFolder(Folder targetFolder, bool move)
		{
			if (evnt != null && evnt.Folder != null && evnt.Folder.IsPhysical)
			{
				if (evnt.Type == RecurringItemType.RecurrenceMaster || evnt.Type == RecurringItemType.Exception)
				{
					if (targetFolder == null)
					{
						// The last folder picked for events is preselected. Cancelling or choosing
						// nothing leaves targetFolder null, and the method returns.
						using (formSelectFolder f = new formSelectFolder(formSelectFolder.LastSelectedEventFolder, FolderType.Event, false, false))
						{
							if (f.ShowDialog(this) == DialogResult.OK && f.SelectedFolder != null)
							{
								targetFolder = f.SelectedFolder;
							}
						}
					}

					if (targetFolder == null)
					{
						return;
					}

					targetFolder.EventItems.Add(Schedule.CommonOperations.CreateNonrecurring(evnt, targetFolder));

					if (move)
					{
						evnt.Folder.EventItems.Remove(evnt);

						Changed = false;
						Close();
					}
				}
				else
				{
					Schedule.CommonOperations.MoveOrCopyToFolder(this, new List<EventItem>() {evnt}, targetFolder, move);
				}
			}
		}

		private void menuItem_Menu_Event_ShowAsIcal_Click(object sender, EventArgs e)
		{
			// Shows the iCalendar source of a temporary copy of the current form data.
			SaveDataToTempEvent(
					item =>
					{
						if (item == null)
							return;

						formSource.CreateICalendarView(item).Show();
					});
		}

		/// <summary>
		/// Folder callbacks are detached before the delete. The form closes only if the result
		/// flags report deleted items or a changed occurrence; otherwise it stays open.
		/// </summary>
		private void menuItem_Menu_Event_Delete_Click(object sender, EventArgs e)
		{
			if (evnt != null && evnt.Folder != null && evnt.Folder.IsPhysical)
			{
				DetachFolderCallbacks();

				var result = UIUtils.DeleteItemsWithUndo(new[] {evnt}, false, false, ParentForm);

				if ((result & UIUtils.DeleteItemsResult.ItemsDeleted) != 0 ||
						(result & UIUtils.DeleteItemsResult.OccurrenceChanged) != 0)
				{
					Changed = false;

					Close();
				}
			}
		}
		#endregion

		#region Tools
		private void menuItem_Menu_Tools_UseAutomaticSpellCheck_Click(object sender, EventArgs e)
		{
			// Flips the description editor's automatic spell check on or off.
			text_General_Description.SpellCheckerActive = !text_General_Description.SpellCheckerActive;
		}

		private void menuItem_Menu_Tools_CheckSpelling_Click(object sender, EventArgs e)
		{
			text_General_Description.ShowSpellCheckForm();
		}

		private void menuItem_Menu_Tools_NextMisspelled_Click(object sender, EventArgs e)
		{
			text_General_Description.SpellChecker.MarkNextMisspelling();
		}

		private void menuItem_Menu_Tools_MarkAllMisspelled_Click(object sender, EventArgs e)
		{
			text_General_Description.SpellChecker.MarkAllMisspellings();
		}

		private void menuItem_Menu_Tools_Translate_Click(object sender, EventArgs e)
		{
			UIUtils.ShowTranslateDialog(text_General_Description.WebBrowser, false);
		}
		#endregion
		#endregion

		/// <summary>
		/// Only left-button clicks open the meeting link.
		/// </summary>
		private void LinkLabelOnlineMeeting_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				UIUtils.OpenUrl(evnt.OnlineMeetingUri.AbsoluteUri);
			}
		}

		private void menuItem_LinkLabelOnlineMeeting_CopyLink_Click(object sender, EventArgs e)
		{
			// The same absolute URI is passed as both clipboard arguments.
			ClipboardHelper.CopyToClipboard(evnt.OnlineMeetingUri.AbsoluteUri, evnt.OnlineMeetingUri.AbsoluteUri);
		}

		private void MenuItem_Menu_Event_Tag_CategoriesChanged(object sender, EventArgs e)
		{
			// Keeps the category combo in step with the tag menu's selection and marks the form as
			// changed.
			combo_General_Category.VisibleSelectedItems = menuItem_Menu_Event_Tag.SelectedCategoryNames;
			Changed = true;
		}

		/// <summary>
		/// Recomputes menu state each time the drop-down opens. The tag menu is filled from the
		/// combo's non-null selections, the spell-check language list is rebuilt from scratch,
		/// sending mail needs at least one attendee, and delete, copy and move need an event in a
		/// writable physical folder.
		/// </summary>
		private void toolStripButton_Menu_DropDownOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			menuItem_Menu_Event_Tag.RefreshSubmenu();
			menuItem_Menu_Event_Tag.SelectedCategoryNames = combo_General_Category.AllSelectedItems.Where(i=>i != null).Cast<String>().ToList();

			menuItem_Menu_Tools_SpellCheckLanguage.DropDownItems.Clear();

			if (text_General_Description.SpellCheckerHandler != null)
			{
				text_General_Description.SpellCheckerHandler.CreateContextMenu(menuItem_Menu_Tools_SpellCheckLanguage
						.DropDownItems);
			}

			menuItem_Menu_Event_SendEmail.Enabled = attendees is {Count: > 0};
			menuItem_Menu_Tools_UseAutomaticSpellCheck.Checked = text_General_Description.SpellCheckerActive;
			menuItem_Menu_Event_Delete.Enabled = menuItem_Menu_Event_CopyToFolder.Enabled =
					menuItem_Menu_Event_MoveToFolder.Enabled = evnt != null && evnt.Folder != null &&
					evnt.Folder.IsPhysical && !evnt.Folder.IsReadOnly;

			if (evnt != null)
			{
				// Only the role is used; both out values are discarded. Observers cannot reply.
				ScheduleUserRole eventRole = evnt.GetScheduleUserRole(out _, out _);
				menuItem_Menu_Event_Reply.Enabled = eventRole != ScheduleUserRole.Observer;
			}
			else
			{
				menuItem_Menu_Event_Reply.Enabled = menuItem_Menu_Event_ReplyAll.Enabled = false;
			}
		}

		/// <summary>
		/// Reload dropdown explicit.
		/// </summary>
		private void ReloadDropDownButtonQuickText()
		{
			// first we need that window handle must be created. DropDownItems creates WindowHandle, DropDown not
			if (stripButton_QuickTexts.DropDown == null)
			{
				var dd = stripButton_QuickTexts.DropDownItems;
			}

			// After the handle is ensured above, the quick-text items are loaded into the
			// drop-down by the overload that takes it.
			ReloadDropDownButtonQuickText(stripButton_QuickTexts.DropDown);
		}
	}
}
