/*
 * Handlers for the event editor form that keep the organizer, the attendee list and its contact
 * controls, and the date, time zone and online-meeting controls consistent with each other. The
 * attendees list and organizer are the working copy, changed by the free/busy dialog, the attendee
 * text box, the remove buttons and the status menu. Each contact control keeps its Attendee in Tag
 * so that list entries and controls can be matched. Edits raise the Changed, SchedulingChanged or
 * anythingChanged flags. Changing the folder re-targets the account-dependent controls and can
 * rebuild the online meeting provider list.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using ControlTextBox = MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Licensing;
using MailClient.Mail;
using MailClient.Protocols;
using MailClient.Protocols.AI;
using MailClient.Protocols.Exchange;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Protocols.OnlineMeeting.MicrosoftTeams;
using MailClient.Resources.UI;
using MailClient.Resources.UI.Schedule;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.OnlineMeeting;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.TimeZone;
using MailClient.Security;
using MailClient.Settings;
using MailClient.Settings.Client;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Schedule.Data;
using MailClient.Storage.Views;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Freebusy;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Schedule;
using MailClient.UI.Themes;
using MailClient.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using XmlDocument = System.Xml.XmlDocument;
using XmlNode = System.Xml.XmlNode;
using XmlNodeList = System.Xml.XmlNodeList;

namespace MailClient.UI.Forms;

public partial class formEvent : BorderlessBaseFormWithToolbar
{
	private void SetNewOrganizer()
	{
		// Picks the scheduling account for the current folder and event; with no account the
		// display name is empty and the address falls back first to the default local account,
		// then to the invalid mailto address.
		ISchedulingAccount schedulingAccount = ScheduleRole.GetSuitableScheduleAccount(folder, evnt);
		organizer = new Attendee(schedulingAccount?.UserDisplayName ?? "", schedulingAccount?.GetPrimaryUserAddress(folder) ?? Program.AccountManager.DefaultLocalAccount!.GetPrimaryUserAddress(folder) ?? new Uri("mailto:" + MailAddress.Invalid.Address), new AttendeeType(StandardAttendeeType.Individual), new AttendeeRole(StandardAttendeeRole.ReqParticipant), new AttendeePartStatus(default(StandardAttendeePartStatus)), rsvp: false, new Uri[0], new Uri[0], schedulingAccount?.SentByAddress);
	}

	private void formEvent_FormClosed(object sender, FormClosedEventArgs e)
	{
		// Callbacks attached to the folder are removed when the form closes.
		DetachFolderCallbacks();
	}

	private void text_General_Location_TextChanged(object sender, ControlTextBox.TextChangedEventArgs e)
	{
		// Location edits go through the shared item change handler rather than only setting a
		// flag.
		itemControl_Changed(sender, e);
	}

	private void text_General_Location_SuggestionChosen(object sender, SuggestionChosenEventArgs e)
	{
	}

	private void text_General_Location_Validating(object sender, CancelEventArgs e)
	{
	}

	private void stripButton_Schedule_Click(object sender, EventArgs e)
	{
		// A folder picked in the toolbar is adopted before scheduling, but only if one is
		// selected; the organizer is rebuilt for the new folder only when one already exists, so
		// an event without attendees does not gain an organizer here.
		if (folder != stripButtonEventFolders_Folder.SelectedFolder && stripButtonEventFolders_Folder.SelectedFolder != null)
		{
			folder = stripButtonEventFolders_Folder.SelectedFolder;
			if (organizer != null)
			{
				SetNewOrganizer();
			}
		}
		using FormFreeBusy formFreeBusy = new FormFreeBusy();
		formFreeBusy.FreeBusyControl.RecurrenceRule = comboRecurrence.PreviewRule;
		// A ghost folder or no selection makes the dialog use the form's current folder instead.
		formFreeBusy.FreeBusyControl.SelectedFolder = stripButtonEventFolders_Folder.SelectedFolder == null || stripButtonEventFolders_Folder.SelectedFolder.IsGhost ? folder : stripButtonEventFolders_Folder.SelectedFolder;
		formFreeBusy.FreeBusyControl.IsAllDayEvent = check_General_AllDay.Checked;
		formFreeBusy.FreeBusyControl.SuggestedTime = new TimeInterval(StartLocal, EndLocal);
		if (displayMode != DisplayMode.Normal)
		{
			// Outside normal mode the dialog is switched to attendee mode.
			formFreeBusy.FreeBusyControl.AttendeeMode = true;
		}
		// For a new event (evnt null) the role, scheduling account and UID fall back to defaults
		// or null.
		formFreeBusy.FreeBusyControl.LoadData(attendees, organizer, evnt?.GetScheduleUserRole() ?? default(ScheduleUserRole), ShowAsIndexToTransparency(combo_General_ShowAs.SelectedIndex), evnt?.GetSchedulingAccount(), evnt?.ComponentUid);
		if (formFreeBusy.ShowDialog() == DialogResult.OK)
		{
			Changed = true;
			SchedulingChanged = true;
			// Both guard flags are set before StartLocal and EndLocal are assigned and cleared
			// after, bracketing these programmatic assignments.
			changingEndTime = (changingStartTime = true);
			// For all-day events only the date part is kept, e.g. 10:30 on a day becomes midnight
			// of that day.
			StartLocal = (formFreeBusy.FreeBusyControl.IsAllDayEvent ? formFreeBusy.FreeBusyControl.SuggestedTime.Start.Date : formFreeBusy.FreeBusyControl.SuggestedTime.Start);
			EndLocal = (formFreeBusy.FreeBusyControl.IsAllDayEvent ? formFreeBusy.FreeBusyControl.SuggestedTime.End.Date : formFreeBusy.FreeBusyControl.SuggestedTime.End);
			changingEndTime = (changingStartTime = false);
			organizer = formFreeBusy.FreeBusyControl.GetOrganizer();
			// The organizer is filtered out by address so it is held only in organizer and not
			// listed again among the attendees.
			attendees = formFreeBusy.FreeBusyControl.GetAttendees().Where((Attendee a) => !UriCompare.UriEquals(a.AttendeeAddress, organizer.AttendeeAddress)).ToList();
			controlDisplayContactContainer.SuspendLayout();
			// Walks backwards because RemoveAt shifts later indices; only contact controls are
			// removed, other children of the container stay.
			for (int index = controlDisplayContactContainer.Controls.Count - 1; index >= 0; index--)
			{
				if (controlDisplayContactContainer.Controls[index] is ControlDisplayContact)
				{
					controlDisplayContactContainer.Controls.RemoveAt(index);
				}
			}
			// LoadAttendees rebuilds the contact controls from the new list while layout is
			// suspended, and the form is resized once afterwards.
			LoadAttendees();
			controlDisplayContactContainer.ResumeLayout();
			setFormSize();
		}
	}

	private void controlAttendeeTextBox_TextChanged(object sender, ControlTextBox.TextChangedEventArgs e)
	{
		Changed = true;
	}

	private void controlAttendeeTextBox_AttendeesAdded(object sender, ControlAttendeeTextBox.AttendeesAddedEventArgs e)
	{
		SchedulingChanged = true;
		Changed = true;
		foreach (ControlAttendeeTextBox.AttendeeInfo attendee in e.Attendees)
		{
			// The list is created on first use, and the first added attendee also creates the
			// organizer.
			if (attendees == null)
			{
				attendees = new List<Attendee>();
			}
			if (organizer == null)
			{
				SetNewOrganizer();
			}
			// Attendees whose address is already in the list are skipped, so no duplicate entry or
			// control is made.
			if (!attendees.Any((Attendee a) => UriCompare.UriEquals(a.AttendeeAddress, attendee.Attendee.AttendeeAddress)))
			{
				attendees.Add(attendee.Attendee);
				ControlDisplayContact ctrl = createDisplayControlForAttendee(attendee);
				setupAttendeeControl(ctrl, attendee.Attendee);
			}
		}
	}

	private ControlDisplayContact createDisplayControlForAttendee(ControlAttendeeTextBox.AttendeeInfo attendeeInfo, Dictionary<AccountManager.FindContactQuery, ListCollectionView<ContactItem>>? foundContacts = null)
	{
		Attendee attendee = attendeeInfo.Attendee;
		string email = ((attendee.AttendeeAddress.IsAbsoluteUri && attendee.AttendeeAddress.Scheme.Equals("mailto", StringComparison.InvariantCultureIgnoreCase)) ? attendee.AttendeeAddress.OriginalString.Substring(7) : attendee.AttendeeAddress.OriginalString);
		ContactItem contactItem = attendeeInfo.Item as ContactItem;
		// The contact comes from the text box item if present, else from the prefetched lookup
		// results if given, else from a live search by email; the first match is used.
		if (contactItem == null)
		{
			if (foundContacts != null)
			{
				if (foundContacts.TryGetValue(new AccountManager.FindContactQuery(email, null), out var contacts))
				{
					contactItem = contacts.FirstOrDefault();
				}
			}
			else
			{
				contactItem = Program.AccountManager.FindContactByEmail(email).FirstOrDefault();
			}
		}
		// With no matching contact, the control shows the attendee's display name with the email.
		ControlDisplayContact controlDisplayContact = ((contactItem != null) ? new ControlDisplayContact(contactItem, email) : new ControlDisplayContact(attendee.DisplayName, email));
		controlDisplayContact.PartStatusContextMenu = contextMenuPartStatus;
		controlDisplayContact.Tag = attendee;
		ThemeSetter.SetThemeForControl(controlDisplayContact);
		// Tag holds the Attendee so that menu and remove handlers can map the control back to the
		// list entry.
		setAttendeeControlTextPartStatus(controlDisplayContact, attendee.PartStatus.PartStatus);
		return controlDisplayContact;
	}

	private void setAttendeeControlTextPartStatus(ControlDisplayContact ctrl, StandardAttendeePartStatus partStatus)
	{
		// Statuses not listed here leave the control's status text unchanged.
		switch (partStatus)
		{
		case StandardAttendeePartStatus.Accepted:
			ctrl.PartStatus = Imip_base.Accepted;
			break;
		case StandardAttendeePartStatus.Declined:
			ctrl.PartStatus = Imip_base.Declined;
			break;
		case StandardAttendeePartStatus.NeedsAction:
			ctrl.PartStatus = Schedule_base.StatusNeedsAction;
			break;
		case StandardAttendeePartStatus.Tentative:
			ctrl.PartStatus = Schedule_base.StatusTentative;
			break;
		}
	}

	private void setupAttendeeControl(ControlDisplayContact ctrl, Attendee att)
	{
		// In attendee mode the user's own entry is not read-only and cannot be removed; every
		// other entry is read-only unless the form is in normal mode.
		if (displayMode == DisplayMode.Attendee && att == attendee)
		{
			ctrl.ReadOnly = false;
			ctrl.AllowRemove = false;
		}
		else
		{
			ctrl.ReadOnly = displayMode != DisplayMode.Normal;
		}
		if (displayMode == DisplayMode.Attendee)
		{
			if (att == organizer)
			{
				ctrl.AdditionalText = "(" + Imip_base.Organizer + ")";
			}
			else if (att == attendee)
			{
				ctrl.AdditionalText = "(" + MailClient.Resources.UI.Forms.You + ")";
			}
		}
		// With this license source, normal mode also makes every contact control read-only.
		if (Program.LicensingManager.Source is RalroVanLicenseSource && displayMode == DisplayMode.Normal)
		{
			ctrl.ReadOnly = true;
		}
		ctrl.AutoSize = true;
		// Removing drops the captured Attendee from the list and disposes the control, which takes
		// it out of the container and raises ControlRemoved, which resizes the form.
		ctrl.NeedsRemove += delegate
		{
			SchedulingChanged = true;
			Changed = true;
			attendees.Remove(att);
			ctrl.Dispose();
		};
		controlDisplayContactContainer.Controls.Add(ctrl);
	}

	private void contextMenuPartStatus_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
	{
		// Acts only when the menu was opened on a contact control whose Tag is an Attendee.
		if (contextMenuPartStatus.SourceControl is ControlDisplayContact { Tag: Attendee } controlDisplayContact)
		{
			AttendeePartStatus att = new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction);
			// Menu item tags 0, 1 and 2 map to Accepted, Declined and Tentative; any other tag
			// leaves NeedsAction.
			switch (Convert.ToInt32(e.ClickedItem.EnsureNotNull().Tag))
			{
			case 0:
				att = new AttendeePartStatus(StandardAttendeePartStatus.Accepted);
				break;
			case 1:
				att = new AttendeePartStatus(StandardAttendeePartStatus.Declined);
				break;
			case 2:
				att = new AttendeePartStatus(StandardAttendeePartStatus.Tentative);
				break;
			}
			// WithPartStatus yields a new Attendee, so both the list entry and the control's Tag
			// are replaced with it to keep them the same object for later IndexOf lookups.
			Attendee attendee = ((Attendee)controlDisplayContact.Tag).WithPartStatus(att);
			// Outside normal mode the read-only participation combo mirrors the chosen status.
			if (displayMode != DisplayMode.Normal)
			{
				combo_ReadOnly_ParticipationStatus.Status = attendee.PartStatus.PartStatus;
			}
			int index = attendees.IndexOf((Attendee)controlDisplayContact.Tag);
			attendees[index] = attendee;
			controlDisplayContact.Tag = attendee;
			setAttendeeControlTextPartStatus(controlDisplayContact, attendee.PartStatus.PartStatus);
			SchedulingChanged = true;
		}
	}

	private void combo_ReadOnly_ParticipationStatus_SelectedIndexChanged(object sender, EventArgs e)
	{
		Changed = true;
		// Without the user's own attendee entry only the Changed flag is set.
		if (attendee == null)
		{
			return;
		}
		foreach (Control control in controlDisplayContactContainer.Controls)
		{
			// Matches by reference against the user's own attendee to relabel only that control.
			if (control.Tag == attendee)
			{
				setAttendeeControlTextPartStatus((ControlDisplayContact)control, combo_ReadOnly_ParticipationStatus.Status);
			}
		}
	}

	private void linkLabel_AddTimeZone_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		showTimeZoneUI();
	}

	private void comboBoxTimeZone_StartTimezone_SelectedIndexChanged(object sender, EventArgs e)
	{
		// The old start is converted to local time from the previous start zone (or the current
		// one on the first change); all-day events use Start unconverted. The gap to EndLocal is
		// kept as the duration.
		DateTime oldStart = (check_General_AllDay.Checked ? Start : TimeZoneConvert.ConvertTimeToLocalTimeZone(oldStartTimeZone ?? StartTimezone, Start));
		TimeSpan duration = EndLocal - oldStart;
		// If the end zone had matched the old start zone it follows the new start zone; otherwise
		// a timed event's end is moved to keep its duration, e.g. a 90-minute gap stays 90 minutes
		// after the new StartLocal.
		if (oldStartTimeZone == EndTimezone)
		{
			EndTimezone = StartTimezone;
		}
		else if (!check_General_AllDay.Checked)
		{
			changingStartTime = (changingEndTime = true);
			EndLocal = StartLocal + duration;
			changingStartTime = (changingEndTime = false);
		}
		Changed = true;
		// Remembered so the next zone change can compute the old start and tell whether the end
		// zone was following it.
		oldStartTimeZone = StartTimezone;
	}

	private void comboBoxTimeZone_EndTimezone_SelectedIndexChanged(object sender, EventArgs e)
	{
		// A new end zone that puts the end before the start clamps the end to the start, leaving a
		// zero-length event.
		if (StartLocal > EndLocal)
		{
			changingStartTime = (changingEndTime = true);
			EndLocal = StartLocal;
			changingStartTime = (changingEndTime = false);
		}
		Changed = true;
	}

	private void controlDisplayContactContainer_ControlAdded(object sender, ControlEventArgs e)
	{
		// Skipped before the handle exists, so controls added during initial loading do not
		// trigger resizing.
		if (base.IsHandleCreated)
		{
			setFormSize();
		}
	}

	private void controlDisplayContactContainer_ControlRemoved(object sender, ControlEventArgs e)
	{
		setFormSize();
	}

	private void tableLayout_Main_Layout(object sender, LayoutEventArgs e)
	{
	}

	private void combo_General_Reminder_EditedTextChanged(object sender, EventArgs e)
	{
		anythingChanged = true;
	}

	private void stripButton_ActionButton_Click(object sender, EventArgs e)
	{
		// Close is passed to SaveDataToEvent as the callback instead of being called here, so
		// closing follows that method's completion path.
		SaveDataToEvent(delegate
		{
			Close();
		});
	}

	private void linkLabel_AdvancedOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// The mode switches first so that the unsupported field check and resize run against the
		// advanced layout.
		setFormMode(FormMode.Advanced);
		CheckUnsupportedFields();
		setFormSize();
	}

	private void stripButtonEventFolders_Folder_FolderChanged(object sender, EventArgs e)
	{
		// In attendee mode, moving the event to another folder needs confirmation with No as the
		// default; declining restores the old folder and stops.
		if (displayMode == DisplayMode.Attendee && stripButtonEventFolders_Folder.SelectedFolder != folder && MailClient.Common.UI.MessageBox.Show(this, MailClient.Resources.UI.Forms.FormEventAttendeeChangeFolderWarningText, MailClient.Resources.UI.Forms.FormEventAttendeeChangeFolderWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
		{
			stripButtonEventFolders_Folder.SelectedFolder = folder;
			return;
		}
		IAccountWithFolder account = stripButtonEventFolders_Folder.SelectedFolder?.Account;
		comboRecurrence.Account = account;
		// The editor toolbar, signatures, quick texts, formatting shortcuts, image insertion,
		// emoticons and edit menu items are all switched together by SupportsHtml.
		text_General_Description.ToolbarVisible = stripButton_Signatures.Enabled = stripButton_QuickTexts.Enabled = text_General_Description.WebBrowser.ShortcutsFormattingEnabled = text_General_Description.AllowImageInsertion = text_General_Description.UseImageEmoticons = text_General_Description.ShowEditItemsInContextMenu = SupportsHtml;
		anythingChanged = true;
		CheckUnsupportedFields();
		// Providers are refreshed only while the form is in online meeting mode.
		if (formOnlineMeetingMode == OnlineMeetingMode.Online)
		{
			RefreshOnlineMeetingProviders();
		}
		// A new event always re-sources categories from the chosen account; an existing event does
		// so only when the account differs from its folder's account. The current selections are
		// passed along.
		if (evnt == null)
		{
			combo_General_Category.SetAccountAsSource(account, combo_General_Category.AllSelectedItemsNotNull, ItemType.Event);
		}
		else if (evnt != null && account != null && !object.ReferenceEquals(evnt.Folder.Account, account))
		{
			combo_General_Category.SetAccountAsSource(account, combo_General_Category.AllSelectedItemsNotNull, ItemType.Event);
		}
		// Tagging is limited to the selected account, or cleared when no folder is selected.
		menuItem_Menu_Event_Tag.Accounts = ((account == null) ? null : new HashSet<IAccount> { account });
	}

	private void OnlineMeetingProviders_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IOnlineMeetingAccountConfiguration> e)
	{
		// A change to the provider collection keeps the current choice and does not pick a new
		// default.
		RefreshOnlineMeetingProviders(selectBest: false);
	}

	private void RefreshOnlineMeetingProviders(bool selectBest = true)
	{
		List<UIOnlineMeetingProvider> list = CommonOperations.GetOnlineMeetingProvidersForFolder(stripButtonEventFolders_Folder.SelectedFolder).Select((KeyValuePair<IOnlineMeetingProvider, string> p) => new UIOnlineMeetingProvider(p.Key, p.Value)).ToList();
		// The previous choice is read before the data source is replaced.
		IOnlineMeetingProvider selectedProvider = (comboBox_OnlineMeetingProviders.SelectedItem as UIOnlineMeetingProvider)?.Provider;
		comboBox_OnlineMeetingProviders.DataGrid.SetDataSource(new BindableList<UIOnlineMeetingProvider>(list));
		if (selectedProvider != null)
		{
			// The previous provider is reselected if still offered; if it is gone, a best choice
			// is forced.
			UIOnlineMeetingProvider previousItem = list.FirstOrDefault((UIOnlineMeetingProvider p) => p.Provider == selectedProvider);
			if (previousItem != null)
			{
				comboBox_OnlineMeetingProviders.SelectedItem = previousItem;
			}
			else
			{
				selectBest = true;
			}
		}
		if (!selectBest)
		{
			return;
		}
		// Preference order: the folder's own account if it is an enabled online meeting provider;
		// for an Exchange account, a Teams provider whose email matches one of the account's
		// addresses, else the first item; otherwise the first item.
		if (list.Any())
		{
			if (stripButtonEventFolders_Folder.SelectedFolder?.Account is IOnlineMeetingProvider { SupportsOnlineMeeting: true, OnlineMeetingEnabled: true } onlineMeetingProvider)
			{
				comboBox_OnlineMeetingProviders.SelectedItem = list.FirstOrDefault((UIOnlineMeetingProvider p) => p.Provider == onlineMeetingProvider);
			}
			else if (stripButtonEventFolders_Folder.SelectedFolder?.Account is ExchangeAccount selectedEwsAccount)
			{
				UIOnlineMeetingProvider teamsItem = list.FirstOrDefault((UIOnlineMeetingProvider p) => p.Provider is MicrosoftTeamsOnlineMeetingProvider microsoftTeamsOnlineMeetingProvider && selectedEwsAccount.UserAddresses.Any((Uri ua) => UriCompare.UriEquals(ua, new Uri("mailto:" + microsoftTeamsOnlineMeetingProvider.EmailAddress))));
				comboBox_OnlineMeetingProviders.SelectedItem = teamsItem ?? list.First();
			}
			else
			{
				comboBox_OnlineMeetingProviders.SelectedItem = list.First();
			}
		}
		else if (selectedProvider != null)
		{
			// When no providers remain but one was selected before, the form falls back to an
			// in-person meeting.
			stripButton_InPersonMeeting_Click(this, EventArgs.Empty);
		}
	}

	private void ComboBox_OnlineMeetingProviders_SelectedIndexChanged(object sender, EventArgs e)
	{
		IOnlineMeetingProvider onlineMeetingProvider = ((UIOnlineMeetingProvider)comboBox_OnlineMeetingProviders.SelectedItem)?.Provider;
		// With no provider selected, the provider settings are opened and the properties button is
		// hidden.
		if (onlineMeetingProvider == null)
		{
			UIUtils.OpenOnlineMeetingProvidersSettings();
			stripButton_OnlineMeetingProperties.Visibility = ToolStripItemVisibility.Collapsed;
		}
		else if (stripButton_OnlineMeeting.Checked)
		{
			OnlineMeetingProperties onlineMeetingProperties = onlineMeetingProvider.OnlineMeetingProperties;
			// The properties button is shown unless the provider offers no properties or only
			// CreatorIsModerator.
			bool showProperties = onlineMeetingProperties != OnlineMeetingProperties.None && onlineMeetingProperties != OnlineMeetingProperties.CreatorIsModerator;
			// An existing event's form is widened by the button's width at most once, tracked by
			// the flag.
			if (evnt != null && showProperties && !wasEnlargedForOnlineMeetingProperties)
			{
				wasEnlargedForOnlineMeetingProperties = true;
				base.Width += stripButton_OnlineMeetingProperties.Width;
			}
			stripButton_OnlineMeetingProperties.Visibility = (showProperties ? ToolStripItemVisibility.Default : ToolStripItemVisibility.Collapsed);
			// Each property menu item is available only when the provider supports that flag; the
			// server password item is also checked whenever it is available.
			menuItem_OnlineMeetingProperties_Recording.Available = onlineMeetingProperties.HasFlag(OnlineMeetingProperties.Recording);
			menuItem_OnlineMeetingProperties_LobbyMode.Available = onlineMeetingProperties.HasFlag(OnlineMeetingProperties.LobbyMode);
			menuItem_OnlineMeetingProperties_SetCustomPassword.Available = onlineMeetingProperties.HasFlag(OnlineMeetingProperties.SetPassword);
			menuItem_OnlineMeetingProperties_UseServerPassword.Available = menuItem_OnlineMeetingProperties_UseServerPassword.Checked = onlineMeetingProperties.HasFlag(OnlineMeetingProperties.UseServerPassword);
			menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount.Available = onlineMeetingProperties.HasFlag(OnlineMeetingProperties.InviteOnlineMeetingAccount);
			// The invite option restores the state last used with this provider's account
			// configuration.
			if (((IAccount)onlineMeetingProvider).Configuration is IOnlineMeetingAccountConfiguration onlineMeetingAccountConfiguration)
			{
				menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount.Checked = onlineMeetingAccountConfiguration.LastUsedMeetingProperties.HasFlag(OnlineMeetingProperties.InviteOnlineMeetingAccount);
			}
		}
		else
		{
			stripButton_OnlineMeetingProperties.Visibility = ToolStripItemVisibility.Collapsed;
		}
	}

	private void combo_General_Reminder_SelectedIndexChanged(object sender, EventArgs e)
	{
		anythingChanged = true;
	}

	private void text_General_Description_ToolBarChanged(object sender, EventArgs e)
	{
		// Toolbar changes in the description editor are saved through the loader.
		toolStripItemsLoader_HtmlEditor.Save();
	}

	private void stripButton_InPersonMeeting_Click(object sender, EventArgs e)
	{
		anythingChanged = true;
		formOnlineMeetingMode = OnlineMeetingMode.StandardEvent;
		SetOnlineMeetingFormMode();
	}
}
