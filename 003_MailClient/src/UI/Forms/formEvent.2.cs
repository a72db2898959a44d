/*
 * Drives the calendar event window, used to create a new event or to show and edit an existing
 * one. The parameterless constructor builds the shared parts: toolbar images, the description
 * editor's toolbar, work-day times read from settings, and subscriptions to settings and provider
 * changes. Each public-facing constructor chains to it, then picks the target folder, a display
 * mode (Full, Attendee or ReadOnly) and whether recurrence may be edited. OnLoad sets focus and
 * spell checking and hooks browser creation, so the description HTML is loaded only once the
 * embedded editor exists. Dispose removes the subscriptions to static events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using UnsupportedFields = MailClient.Schedule.Event.UnsupportedFields;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Contact;
using MailClient.Dictionaries;
using static MailClient.MultiResImageResources;
using MailClient.Protocols.CalDav;
using MailClient.Protocols.Gdata;
using MailClient.Protocols.Gdata.Resources;
using MailClient.Protocols.ZaltaVex;
using MailClient.Protocols.OnlineMeeting;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Settings;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Note;
using MailClient.Storage.Application.Task;
using MailClient.UI.DataObjects;
using MailClient.UI.SpellChecker;
using MailClient.Utils;
using MailClient.ErrorReporter;
using MailClient.Mail;
using MailClient.Security;
using MailClient.QuickActions;
using MailClient.Interop;

namespace MailClient.UI.Forms;

[AppContextForm]
public partial class formEvent : BorderlessBaseFormWithToolbar
{
	private List<Attendee> attendees;
	private OnlineMeetingMode formOnlineMeetingMode;
	private int origMinWidth;

	private Dictionary<int, ScheduleTransparency> transparencyIndexes;

	/// <summary>
	/// Shared setup for every other constructor. Layout is suspended for the whole body and resumed
	/// at the end, so the many toolbar and control changes lay out once.
	/// </summary>
	private formEvent()
	{
		attendees = new List<Attendee>();
		formOnlineMeetingMode = OnlineMeetingMode.StandardEvent;
		origMinWidth = -1;
		transparencyIndexes = new Dictionary<int, ScheduleTransparency>();
		SuspendLayout();

		InitializeComponent();

		menuItem_PartStatus_Accepted.ImageList = MultiResImageResources.Tick;
		menuItem_PartStatus_Declined.ImageList = ImageResources.Cross;
		menuItem_PartStatus_Tentative.ImageList = MultiResImageResources.Tentative;
		menuItem_PartStatus_NeedsAction.ImageList = MultiResImageResources.Inprogress;
		stripButton_ActionButton.ImageList = MultiResImageResources.Save;
		stripButton_Reply.Visibility = stripButton_Forward.Visibility = ToolStripItemVisibility.Invisible;

		if (!UIUtils.DesignMode)
		{
			setFormMode(Program.Settings.EventDetailShowInAdvancedMode ? FormMode.Advanced : FormMode.Simple);

			combo_General_Reminder.SelectedIndex = 0;
			combo_General_ShowAs.SelectedIndex = 2;

			// caches
			workDayStart = DateTime.ParseExact(Program.Settings.WorkDayStart, "H:mm", CultureInfo.InvariantCulture).TimeOfDay;
			workDayEnd = DateTime.ParseExact(Program.Settings.WorkDayEnd, "H:mm", CultureInfo.InvariantCulture).TimeOfDay;

			Program.OnlineMeetingManager.OnlineMeetingProvidersConfigurations.CollectionChanged += OnlineMeetingProviders_CollectionChanged;

			stripButton_StandardEvent.ImageList = Month;
			stripButton_OnlineMeeting.ImageList = OnlineMeeting;
			stripButton_JoinOnlineMeeting.ImageList = OnlineMeeting;
			stripButton_OnlineMeetingProperties.ImageList = Customize;

			stripButton_Reply.ImageList = Reply;
			stripButton_Forward.ImageList = Forward;
			stripButton_Attachment.ImageList = toolStripButton_BrowseFiles.ImageList = MultiResImageResources.Attachment;
			stripButton_QuickTexts.ImageList = Quicktext;
			stripButton_Signatures.ImageList = MultiResImageResources.Signature;

			// Move and copy share one callback; the bool passed to MoveOrCopyToFolder is true for
			// a move and false for a copy.
			Program.MoveToFolderHistory.SetupMenuItemEvents(menuItem_Menu_Event_MoveToFolder, FolderType.Calendar,
				f => MoveOrCopyToFolder(f, true));
			Program.CopyToFolderHistory.SetupMenuItemEvents(menuItem_Menu_Event_CopyToFolder, FolderType.Calendar,
				f => MoveOrCopyToFolder(f, false));

			UISettingsManager.SettingsChanged += UISettingsManager_SettingsChanged;

			combo_Google_Visibility.Items.Clear();
			combo_Google_Visibility.Items.Add(Gdata_base.VisibilityDefault);
			combo_Google_Visibility.Items.Add(Gdata_base.VisibilityPublic);
			combo_Google_Visibility.Items.Add(Gdata_base.VisibilityPrivate);
			combo_Google_Visibility.SelectedIndex = 0;

			FillDefaultTransparency();
		}

		// Signatures, quick texts and their separator take slots 0 to 2 of the editor toolbar
		// before the items loader runs.
		text_General_Description.Toolbar.Items.Insert(0, stripButton_Signatures);
		text_General_Description.Toolbar.Items.Insert(1, stripButton_QuickTexts);
		text_General_Description.Toolbar.Items.Insert(2, stripSeparator_SignaturesQuickTexts);

		text_General_Description.Toolbar.ItemGroups.Insert(0, new ToolStripItemGroup()
		{
			GroupName = stripButton_QuickTexts.GroupKey
		});

		// toolbar must be before setting IgnoredGroups below! we are relying it, because it has items added in calling refreshLayout()
		toolStripItemsLoader_HtmlEditor.ToolStrip = text_General_Description.Toolbar;
		toolStripItemsLoader_HtmlEditor.Load();

		// Inserted at index 0 after Load, so the attachment button ends up leftmost, ahead of the
		// signature and quick-text buttons.
		text_General_Description.Toolbar.Items.Insert(0, stripButton_Attachment);
		text_General_Description.Toolbar.ItemGroups.Insert(0, new ToolStripItemGroup()
		{
			GroupName = stripButton_Attachment.GroupKey
		});

		// IgnoredGroups is a semicolon-separated list, so the attachment group is appended with a
		// leading ";".
		toolStripItemsLoader_HtmlEditor.IgnoredGroups += ";" + stripButton_Attachment.GroupKey;

		text_General_Description.Toolbar.RefreshGroups();
		text_General_Description.WebBrowser.InsertImagesAsBase64Encoded = true;

		// Drag events raised on the embedded browser are forwarded to the form's own drag
		// handlers, so files dropped onto the editor are handled like files dropped onto the form.
		text_General_Description.WebBrowser.DragEnter += (sender, e) => OnDragEnter(e);
		text_General_Description.WebBrowser.DragDrop += (sender, e) => OnDragDrop(e);

		// Captures the designer title before any event data can change Text.
		defaultTitle = Text;

		menuItem_Menu_File_Print.ImageList = Print;
		menuItem_Menu_File_Save.ImageList = MultiResImageResources.Save;
		menuItem_Menu_Event_MoveToFolder.ImageList = MoveToFolder;
		menuItem_Menu_Event_CopyToFolder.ImageList = CopyToFolder;
		menuItem_Menu_Event_Tag.ImageList = TagOutline;
		menuItem_Menu_Event_Delete.ImageList = Trash;
		menuItem_Menu_Event_Reply.ImageList = Reply;
		menuItem_Menu_Event_ReplyAll.ImageList = ReplyAll;
		menuItem_Menu_Event_Forward.ImageList = Forward;
		menuItem_Menu_Tools_SpellCheckLanguage.ImageList = SpellcheckLanguage;
		menuItem_Menu_Tools_CheckSpelling.ImageList = Spellcheck;

		ReloadDropDownButtonQuickText();
		ReloadDropDownButtonSignature();

		ResumeLayout();
	}

	/// <summary>
	/// New event from a single date. For a timed event the end is the start plus the folder's
	/// default meeting length, or 30 minutes without a folder: 10:00 gives 10:30. For an all-day
	/// event both ends are the same date, and initForm widens them to the work-day bounds.
	/// </summary>
	private formEvent(
		Folder folder,
		DateTime eventDate,
		bool allday
	) : this()
	{
		initForm(folder, eventDate, allday ? eventDate : eventDate + (folder?.DefaultMeetingLength ?? TimeSpan.FromMinutes(30)), allday);
	}

	private formEvent(
		Folder folder,
		DateTime startEventDate, DateTime endEventDate,
		bool allday
	) : this()
	{
		initForm(folder, startEventDate, endEventDate, allday);
	}

	/// <summary>
	/// New event with the given contacts invited. Start is now and End is now plus the folder's
	/// default meeting length, or 30 minutes.
	/// </summary>
	private formEvent(
		Folder folder,
		IEnumerable<IContact> attendees
	) : this()
	{
		if (folder is not null)
		{
			folder = folder.GetSubstituteFolder(FolderType.Calendar);
		}
		this.folder = folder;
		comboRecurrence.Account = folder?.Account;

		displayMode = DisplayMode.Full;

		editRecurrence = true;

		// Maps e-mail address to display name, and the first name seen for an address wins.
		// Distribution lists are expanded into their members with non-blank addresses, while other
		// contacts add only their first address. Keys use the default comparer, so addresses
		// differing only in case are kept as separate entries.
		Dictionary<string, string> attendeesLUT = new();
		foreach (IContact c in attendees)
		{
			if (c.Type == ContactType.Distribution)
			{
				foreach (ContactMember member in c.Members.Where(m => !string.IsNullOrWhiteSpace(m.Email)))
				{
					if (member.Email is not null &&
						!attendeesLUT.ContainsKey(member.Email) &&
						Uri.TryCreate("mailto:" + member.Email, UriKind.Absolute, out _)
					)
					{
						attendeesLUT[member.Email] = member.CommonName ?? member.Email;
					}
				}

				continue;
			}

			if (c.Emails.Any())
			{
				string email = c.Emails.First().Email.Address;
				if (!attendeesLUT.ContainsKey(email))
				{
					attendeesLUT[email] = c.Name.DisplayName;
				}
			}
		}

		this.attendees
			.AddRange(attendeesLUT.Select(a =>
			{
				// An address that cannot form an absolute mailto URI yields null, and the Where
				// below drops it. Each attendee that passes starts as an individual requested
				// participant whose status still needs action.
				if (!Uri.TryCreate("mailto:" + a.Key, UriKind.Absolute, out Uri? address))
					return null;
				return new Attendee(a.Value, address, new AttendeeType(StandardAttendeeType.Individual), new AttendeeRole(StandardAttendeeRole.RequestParticipant), new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction), true, Array.Empty<Uri>(), Array.Empty<Uri>(), null, 0, DateTime.MinValue);
			})
			.Where(a => !(a is null)));
		LoadAttendees();
		SetNewOrganizer();

		Start = DateTime.Now;
		End = DateTime.Now + (folder?.DefaultMeetingLength ?? TimeSpan.FromMinutes(30));

		if (folder is not null)
		{
			combo_General_Reminder.SelectedAdvance = folder.DefaultReminderAdvance ?? MailClient.UI.Controls.ComboBoxReminderAdvance.NoAdvance;
		}

		stripButtonEventFolders_Folder.SelectedFolder = folder;

		InitializeDisplayMode();
	}

	/// <summary>
	/// Opens an existing event. An event that is not an EventItem leaves this.evnt null, which
	/// forces read-only mode below, but the original parameter is still passed to
	/// LoadDataFromEvent.
	/// </summary>
	private formEvent(
		IEvent evnt,
		Folder? targetFolder = null
	) : this()
	{
		this.evnt = evnt as EventItem;

		if (this.evnt is not null)
		{
			if (this.evnt.Folder.IsPhysical)
			{
				if (targetFolder is not null)
				{
					// A target folder may be given only for an event whose folder is not physical;
					// combining it with a physical folder throws.
					throw new ArgumentException("this.evnt.Folder.IsPhysical && targetFolder != null");
				}
				folder = this.evnt.Folder.IsPhysical ? this.evnt.Folder.GetSubstituteFolder(FolderType.Calendar) : UIUtils.GetDefaultFolderCalendar();
			}
			else
			{
				folder = targetFolder;
			}

			menuItem_Forward_ForwardAsICal.Visible = this.evnt.CanForward();
		}

		comboRecurrence.Account = folder?.Account;

		if (this.evnt is null || folder is null)
		{
			displayMode = DisplayMode.ReadOnly;
		}
		else if (folder?.IsReadOnly ?? false)
		{
			displayMode = DisplayMode.ReadOnly;
		}
		else if (this.evnt.Attendees.Any() && this.evnt.GetScheduleUserRole(out _, out attendee) != ScheduleUserRole.Organizer)
		{
			displayMode = DisplayMode.Attendee;

			// With no matching entry, one is built from the account's primary address and added to
			// the list. If no address can be found, the form falls back to full editing.
			if (attendee is null)
			{
				Uri? userAddress = null;
				if (this.evnt is not null)
				{
					if (this.evnt.Folder.Account is ISchedulingAccount schedulingAccount)
					{
						userAddress = schedulingAccount.GetPrimaryUserAddress(this.evnt);
					}
				}

				if (userAddress is not null)
				{
					attendee = new Attendee(null, userAddress, new AttendeeType(StandardAttendeeType.Individual), new AttendeeRole(StandardAttendeeRole.RequestParticipant), new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction), true, Array.Empty<Uri>(), Array.Empty<Uri>(), null, 0, DateTime.MinValue);
					attendees.Add(attendee);
				}
				else
				{
					displayMode = DisplayMode.Full;
				}
			}
		}
		else
		{
			displayMode = DisplayMode.Full;
		}

#pragma warning disable CS0612
		// When evnt is null the mode is ReadOnly, so the first test short-circuits before evnt is
		// dereferenced.
		if (displayMode != DisplayMode.Full || this.evnt.IsOnlineMeeting)
#pragma warning restore CS0612
		{
			formOnlineMeetingMode = OnlineMeetingMode.ReadOnly;
		}

		if (evnt is not null)
		{
			// Recurrence can be edited only on a master or single item, not on a single occurrence
			// or exception.
			editRecurrence = evnt.Type == RecurringItemType.Master || evnt.Type == RecurringItemType.Single;
		}

		stripButtonEventFolders_Folder.SelectedFolder = folder;

		AttachFolderCallbacks();

		if (evnt is not null) LoadDataFromEvent(evnt);

		InitializeDisplayMode();

		stripButton_Reply.Visibility = stripButton_Forward.Visibility = ToolStripItemVisibility.Visible;

		// Cleared last so that filling the controls from the event does not count as a user
		// change.
		Changed = false;
	}

	/// <summary>
	/// Shared setup for the date-based constructors: resolves the calendar folder, enables full
	/// editing and recurrence, applies the times and the folder's default reminder, then clears
	/// Changed.
	/// </summary>
	private void initForm(
		Folder folder,
		DateTime start, DateTime end,
		bool allday
	)
	{
		if (folder is not null)
		{
			folder = folder.GetSubstituteFolder(FolderType.Calendar);
		}
		this.folder = folder;
		comboRecurrence.Account = folder?.Account;

		displayMode = DisplayMode.Full;

		editRecurrence = true;

		// Both flags stay raised only while Start and End are assigned, and are lowered just
		// after, so handlers that test them see these assignments as set by the form.
		changingEndTime = changingStartTime = true;

		if (allday)
		{
			// For all-day events the stored times are the work-day bounds on each date, for
			// example date plus 08:00 to date plus 17:00 when those are the settings.
			Start = start.Date + workDayStart;
			End = end.Date + workDayEnd;
			check_General_AllDay.Checked = true;
		}
		else
		{
			Start = start;
			End = end;
		}

		changingEndTime = changingStartTime = false;

		if (folder is not null)
		{
			combo_General_Reminder.SelectedAdvance = folder.DefaultReminderAdvance ?? MailClient.UI.Controls.ComboBoxReminderAdvance.NoAdvance;
		}

		stripButtonEventFolders_Folder.SelectedFolder = folder;

		InitializeDisplayMode();

		Changed = false;
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);

		// An event whose folder is a ghost is treated as deleted, and the validity check runs at
		// once.
		if (evnt is not null && evnt.Folder is not null && evnt.Folder.IsGhost)
		{
			itemDeleted = true;

			CheckItemValidity();
		}

		CultureChanger.Instance.CultureChanged += Instance_CultureChanged;
		SystemEvents.LocaleChanged += SystemEvents_LocaleChanged;

		refreshLayout();

		menuItem_Menu_Event_Tag.ParentItemType = ItemType.Calendar;

		if (displayMode == DisplayMode.Full)
		{
			if (text_General_Summary.Text == string.Empty)
			{
				// don't set focus to control while datataloading, because it does many things, which change focus by themselves
				// 		(for example close combo with dates)
				ActiveControl = text_General_Summary;
			}
			else
			{
				// With a summary already filled, focus goes to the description. The browser may
				// not exist yet, so the flag lets text_General_BrowserCreated focus it after the
				// page loads.
				ActiveControl = text_General_Description.WebBrowser;
				shouldFocusWebBrowserWhenCreated = true;
			}

			// One spell-checker handler is shared by summary and description, and is set up only
			// in full mode.
			SpellCheckerHandler spellCheckerHandler = new SpellCheckerHandler(SpellCheckerSettings.GeneralSettings, this);
			text_General_Summary.SpellCheckerHandler = text_General_Description.SpellCheckerHandler = spellCheckerHandler;
			text_General_Description.SpellCheckerActive = spellCheckerHandler.SpellCheckerSettings.UseSpellChecker;
		}

		setFormSize();
		SetOnlineMeetingFormMode();

		SetAttachmentsLabel(true);

		Changed = false;

		// because it is visible at design time, we don't want it visible when not available...
		separator_Menu_Tools_Translate.Visible = menuItem_Menu_Tools_Translate.Visible =
			BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport);

		// Records the start time zone as it stands after loading, for later comparison.
		oldStartTimeZone = StartTimezone;

		text_General_Description.WebBrowser.ChangeColorsWhenDark = true;
		text_General_Description.WebBrowser.BrowserCreated += text_General_BrowserCreated;
		text_General_Description.PasteNeeded += Text_General_Description_PasteNeeded;

		if (!UIUtils.DesignMode)
		{
			CommonUIUtils.AlignLabelRight(label_Attachments);
		}
	}

	/// <summary>
	/// Validity and unsupported-field checks run once the window is visible, and the size is
	/// recalculated after showing.
	/// </summary>
	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);

		CheckItemValidity();
		CheckUnsupportedFields();

		setFormSize();
	}

	/// <summary>
	/// Controls tagged "advanced" are shown only in advanced mode. The description row fills the
	/// remaining height in advanced mode and sizes to content in simple mode. The advanced-options
	/// link is hidden for advanced mode but not shown again here for simple mode.
	/// </summary>
	private void setFormMode(FormMode mode)
	{
		formMode = mode;
		// necessary for correct show/hide calculation
		tableLayout_Main.SuspendLayout();

		bool advanced = mode == FormMode.Advanced;

		foreach (Control ctrl in tableLayout_Main.Controls)
		{
			if (ctrl.Tag is string && ((string)ctrl.Tag) == "advanced")
			{
				ctrl.Visible = advanced;
			}
		}
		int row = tableLayout_Main.GetRow(text_General_Description);
		tableLayout_Main.RowStyles[row] = advanced ? new RowStyle(SizeType.Percent, 100) : new RowStyle(SizeType.AutoSize);

		if (advanced)
		{
			linkLabel_AdvancedOptions.Visible = false;
		}

		tableLayout_Main.ResumeLayout();
	}

	private void text_General_BrowserCreated(object? sender, EventArgs e)
	{
		if (shouldFocusWebBrowserWhenCreated)
		{
			// Adds a LoadEnd handler each time this runs while the flag is set.
			text_General_Description.WebBrowser.LoadEnd += (_, _) =>
			{
				// when user moved page before editor was loaded we shouldn't set focus
				if (ActiveControl == text_General_Description)
				{
					text_General_Description.WebBrowser.Focus();
				}
			};
		}

		// In full mode the description is always loaded, empty if none is pending; in other modes
		// only when the event has a description.
		if (displayMode == DisplayMode.Full || !string.IsNullOrEmpty(evnt?.Description))
		{
			if (descriptionToLoad is not null)
			{
				if (Program.Settings.ReplaceEmoticonsOnRead)
				{
					descriptionToLoad = Program.EmoticonManager.ReplaceEmoticonsInHtmlFragment(descriptionToLoad, this.GetScaleFactor());
				}
			}
			else
			{
				descriptionToLoad = string.Empty;
			}

			// The check is case-insensitive, so "<STYLE>" also selects the mail-style CSS mode;
			// anything else gets Append.
			text_General_Description.LoadDocument(
				descriptionToLoad,
				descriptionToLoad.Contains("<style>", StringComparison.OrdinalIgnoreCase) ? MailClient.UI.Controls.controlMessageEditor.CssAppendType.HtmlMailStyle /* XDocument.Parse will destroy text styles, so we have to be alittle specific */ : MailClient.UI.Controls.controlMessageEditor.CssAppendType.Append,
				true
			);
			// Releases the pending text once it is passed to the editor.
			descriptionToLoad = null;

			// Subscribed only after LoadDocument has been called.
			text_General_Description.WebBrowser.Modified += text_General_Description_Modified;
		}
	}

	#region Overrides
	/// <summary>
	/// Static and singleton events hold a reference to their subscribers, so these handlers are
	/// removed here to let the form be collected. The settings handler is removed only outside
	/// design mode, matching where the constructor adds it.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components is not null)
		{
			components.Dispose();
		}

		CultureChanger.Instance.CultureChanged -= Instance_CultureChanged;

		if (!UIUtils.DesignMode)
		{
			UISettingsManager.SettingsChanged -= UISettingsManager_SettingsChanged;
		}

		SystemEvents.LocaleChanged -= SystemEvents_LocaleChanged;

		DetachFolderCallbacks();

		base.Dispose(disposing);
	}
	#endregion

	#region Handler events for the htmlEditor(copy & pasting)
	/// <summary>
	/// Clipboard content is offered to the attachments control first, unless the flags exclude
	/// files or attachments. If that control accepts it, the editor's own paste is canceled so the
	/// content is not inserted twice. A clipboard access failure shows an error box instead of
	/// throwing.
	/// </summary>
	private void Text_General_Description_PasteNeeded(object?   sender,
	                                                  HtmlEditorControl.PasteNeededEventArgs e)
	{
		try
		{
			IDataObject data = BaseDataObject.GetClipboardDataObject();
			if (!UnsupportedFields.HasFlag(UnsupportedFields.RemoveFiles) &&
			    !UnsupportedFields.HasFlag(UnsupportedFields.Attachments) &&
			    controlAttachments.PasteFromDataObject(data))
			{
				e.Mode = HtmlEditorControl.PasteMode.Cancel;
			}
		}
		catch (ExternalException)
		{
			MailClient.Common.UI.MessageBox.Show(MailClient.Resources.UI.Forms.PasteOperationFailed, MailClient.Resources.UI.Forms.PasteFailed, MessageBoxButtons.OK,
											MessageBoxIcon.Error);
		}
	}
	#endregion

	private void Text_General_Description_ToolBarEditContextMenuOpening(object? sender, MailClient.UI.Controls.ControlHtmlEditor.ToolBarEditContextMenuOpeningEventArgs e)
	{
		// Stops the attachment button from being removed through the toolbar's edit menu; every
		// other item stays removable.
		e.RemoveButtonEnabled = !ReferenceEquals(e.ToolStripItem, stripButton_Attachment);
	}
}
