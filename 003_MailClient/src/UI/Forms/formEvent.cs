/*
 * Part of the form that creates and edits calendar events: its fields and the static entry points
 * that open it. A new event can start from a received mail, a date or date range, a set of
 * contacts, or an existing event. For the mail, date and range entry points,
 * TryResolveOnlineMeetingMode first picks standard or online mode, from a saved setting or a
 * dialog, and can cancel the whole open. The form is then built and filled, its meeting mode is
 * assigned, and it is shown. Forms opened for existing EventItem objects are kept in the static
 * openedEventForms list, so a second request restores the same window; FormClosed removes the
 * entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Mail;
using MailClient.UI.Controls;
using MailClient.UI.Mail;
using MailClient.RestoreState;
using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Event;
using MailClient.Schedule.Recurrence;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Event;
using MailClient.Storage.Application.Mail;
using DateTimePicker = MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// Form for creating/editing events
    /// </summary>
    [AppContextForm]
    public partial class formEvent : BorderlessBaseFormWithToolbar
    {
        #region Fields

        private EventItem evnt;

        private Folder folder;

        private Attendee organizer;

        private string descriptionToLoad;

        private bool wasEnlargedForOnlineMeetingProperties = false;

        /// <summary>
        /// Being readonly, it can be set only where it is declared or in a constructor.
        /// </summary>
        private readonly string defaultTitle;

        private bool itemDeleted = false;

        private bool itemModified = false;

        private bool changingEndTime = false;

        private bool changingStartTime = false;

        private bool shouldFocusWebBrowserWhenCreated = true;

        /// <summary>
        /// Readonly like workDayEnd, so both stay fixed for the life of the form once construction
        /// ends.
        /// </summary>
        private readonly TimeSpan workDayStart;

        private readonly TimeSpan workDayEnd;

        private TimeZoneInfo oldStartTimeZone;

        private bool timeZoneUiExpanded = false;

        private FormMode formMode;

        /// <summary>
        /// Assigned through an object initializer in the ShowEventForm overload for existing
        /// events. When it is not null, it is run by a handler attached to ItemSaved.
        /// </summary>
        private Action saveAction;

        private DisplayMode displayMode;

        private bool editRecurrence = false;

        private Folder callbackFolder;

        private TimeSpan lastSuccessfulTimeDuration;

        private readonly Attendee attendee;

        private Attendee locationAttendee;
        
        /// <summary>
        /// Returns true if any field is changed
        /// </summary>
        private bool anythingChanged;

        private bool schedulingChanged;

        private IContainer components = null;

        private DateTimePicker date_General_StartTime;

        private ControlToggle check_General_AllDay;

        private DateTimePicker date_General_StartDate;

        private RightAlignedLabel label_ShowAs;

        private ControlCheckBox check_General_Private;

        private ComboBoxCategory combo_General_Category;

        private SelectableLabel selectableLabel_ReadOnly_Summary;

        private SelectableLabel selectableLabel_ReadOnly_Location;

        private LinkLabelEx linkLabel_ReadOnly_Location;

        private SelectableLabel selectableLabel_ReadOnly_Start;

        private RealPosition realPosition1;

        private UI.Controls.TextBox.ControlSpellCheckTextBox text_General_Summary;

        private UI.Controls.TextBox.ControlLocationTextBox text_General_Location;

        private RightAlignedLabel label_Description;

        private RightAlignedLabel label_Location;

        private RightAlignedLabel label_Title;

        private RightAlignedLabel label_Start;

        private RightAlignedLabel label_Category;

        private RightAlignedLabel label_Attachments;

        private ControlButton toolStripButton_BrowseFiles;

        private Controls.ControlAttachmentsNonMail controlAttachments;

        private TableLayoutPanelEx tableLayout_Main;

        private TableLayoutPanelEx tableLayout_Start;

        private RightAlignedLabel label_Participants;

        private TableLayoutPanelEx tableLayout_Participants;

        private ControlButton stripButton_Schedule;

        private UI.Controls.TextBox.ControlAttendeeTextBox controlAttendeeTextBox;

        private ComboBoxTimeZone comboBoxTimeZone_StartTimezone;

        private ComboBoxWithDataGrid combo_General_ShowAs;

        private ContextMenuStripEx contextMenuPartStatus;

        private ToolStripMenuItemEx menuItem_PartStatus_Accepted;

        private ToolStripMenuItemEx menuItem_PartStatus_Declined;

        private ToolStripMenuItemEx menuItem_PartStatus_Tentative;

        private ToolStripMenuItemEx menuItem_PartStatus_NeedsAction;

        private Controls.ControlDisplayContactContainer controlDisplayContactContainer;

        private UI.Controls.controlMessageEditor text_General_Description;

        private LinkLabelEx linkLabel_AddTimeZone;

        private LinkLabelEx linkLabel_AdvancedOptions;

        private ToolStripItemsLoader toolStripItemsLoader_HtmlEditor;

        private TableLayoutPanelEx tableLayoutPanelEx1;

        private ComboBoxTimeZone comboBoxTimeZone_EndTimezone;

        private RightAlignedLabel label_End;

        private TableLayoutPanelEx tableLayout_End;

        private DateTimePicker date_General_EndDate;

        private DateTimePicker date_General_EndTime;

        private SelectableLabel selectableLabel_ReadOnly_End;

        private RightAlignedLabel label_Reminder;

        private ComboBoxReminderAdvance combo_General_Reminder;

        private RightAlignedLabel label_Recurrence;

        private ComboRecurrence comboRecurrence;

        private RightAlignedLabel label_ReadOnly_PartStat;

        private ComboBoxParticipationStatus combo_ReadOnly_ParticipationStatus;

        private ControlToolStripButton stripButton_Attachment;

        private UI.Controls.ToolStripButtons.ControlToolStripButtonEventFolders stripButtonEventFolders_Folder;

        private RightAlignedLabel label_OnlineMeeting;

        private ComboBoxWithDataGrid comboBox_OnlineMeetingProviders;

        private ControlToolStripButton stripButton_Reply;

        private ToolStripMenuItemEx menuItem_Reply_ReplyAll;

        private ControlToolStripButton stripButton_Forward;

        private ToolStripMenuItemEx menuItem_Forward_ForwardAsICal;

        private ControlToolStripUnderlinedButton stripButton_OnlineMeeting;

        private ControlToolStripUnderlinedButton stripButton_StandardEvent;

        private ControlToolStripButton stripButton_OnlineMeetingProperties;

        private TableLayoutPanel tableLayoutOnlineMeeting;

        private ControlToolStripButton stripButton_JoinOnlineMeeting;

        private ControlToolStrip controlToolStrip_Caption;

        private UI.Controls.ToolStripButtons.ControlToolStripButtonMenu toolStripButton_Menu;

        private ToolStripMenuItemEx menuItem_Menu_File;

        private ToolStripMenuItemEx menuItem_Menu_File_Save;

        private ToolStripMenuItemEx menuItem_Menu_File_SaveAs;

        private ToolStripMenuItemEx menuItem_Menu_File_Print;

        private ToolStripMenuItemEx menuItem_Menu_File_Close;

        private ToolStripMenuItemEx menuItem_Menu_Event;

        private ToolStripMenuItemEx menuItem_Menu_Tools;

        private ToolStripSeparator toolStripSeparator1;

        private ToolStripSeparator toolStripSeparator2;

        private ToolStripSeparator toolStripSeparator3;

        private ToolStripSeparator toolStripSeparator4;

        private ToolStripSeparator toolStripSeparator5;

        private ToolStripSeparator toolStripSeparator6;

        private ToolStripSeparator separator_Menu_Tools_Translate;

        private UI.Controls.ToolStripMenuItems.ToolStripSelectCategory menuItem_Menu_Event_Tag;

        private ToolStripMenuItemEx menuItem_Menu_Event_Reply;

        private ToolStripMenuItemEx menuItem_Menu_Event_ReplyAll;

        private ToolStripMenuItemEx menuItem_Menu_Event_Forward;

        private ToolStripMenuItemEx menuItem_Menu_Event_SendEmail;

        private ToolStripMenuItemEx menuItem_Menu_Event_CopyToFolder;

        private ToolStripMenuItemEx menuItem_Menu_Event_MoveToFolder;

        private ToolStripMenuItemEx menuItem_Menu_Event_ShowAsIcal;

        private ToolStripMenuItemEx menuItem_Menu_Event_Delete;

        private ToolStripMenuItemEx menuItem_Menu_Tools_SpellCheckLanguage;

        private ToolStripMenuItemEx menuItem_Menu_Tools_UseAutomaticSpellCheck;

        private ToolStripMenuItemEx menuItem_Menu_Tools_CheckSpelling;

        private ToolStripMenuItemEx menuItem_Menu_Tools_NextMisspelled;

        private ToolStripMenuItemEx menuItem_Menu_Tools_MarkAllMisspelled;

        private ToolStripMenuItemEx menuItem_Menu_Tools_Translate;

        private ToolStripMenuItemEx menuItem_Menu_Event_ForwardAsICal;

        private SingleLineLinkLabel LinkLabelOnlineMeeting;

        private ContextMenuStripEx contextMenuLinkLabelOnlineMeeting;

        private ToolStripMenuItemEx menuItem_LinkLabelOnlineMeeting_CopyLink;

        private ControlToolStripButton stripButton_Signatures;

        private ControlToolStripButton stripButton_QuickTexts;

        private ControlToolStripSeparator stripSeparator_SignaturesQuickTexts;

        private ComboBoxWithDataGrid combo_Google_Visibility;

        private RightAlignedLabel label_Google_Visibility;

        private ToolStripMenuItemEx menuItem_OnlineMeetingProperties_Recording;

        private ToolStripMenuItemEx menuItem_OnlineMeetingProperties_LobbyMode;

        private ToolStripMenuItemEx menuItem_OnlineMeetingProperties_SetCustomPassword;

        private ToolStripMenuItemEx menuItem_OnlineMeetingProperties_UseServerPassword;

        private ToolStripMenuItemEx menuItem_OnlineMeetingProperties_InviteOnlineMeetingAccount;
        
        #endregion
        #region Properties
        
        /// <summary>
        /// Gets a value indicating if the current account supports HTML mails
        /// </summary>
        private bool SupportsHtml => AccountSupportsHtml(stripButtonEventFolders_Folder.SelectedFolder?.Account);

        /// <summary>
        /// Gets a value indicating if the given account supports HTML mails
        /// </summary>
        private static bool AccountSupportsHtml(Accounts.IAccount account)
        {
            // Passes the account, which is null when no folder is selected, along with the event
            // item type, so the HTML check applies to events and not to mail.
            return Utils.BaseAccountUtils.AccountSupportsHtml(
                account,
                (Accounts.AccountManager)Program.AccountManager,
                ItemType.Event);
        }

        /// <summary>
        /// Gets a value indicating what properties are unsupported by the given folder
        /// </summary>
        private UnsupportedFields UnsupportedFields => UnsupportedFieldsForAccount(stripButtonEventFolders_Folder.SelectedFolder?.Account);

        /// <summary>
        /// Private, so handlers are attached only from within this class. The ShowEventForm
        /// overload for existing events uses it to run the caller's save callback.
        /// </summary>
        private event EventHandler ItemSaved;

        #endregion

        #region Methods

        /// <summary>
        /// Shows the event form from mail
        /// </summary>
        public static void ShowEventForm(Folder folder, MailClient.Mail.IMail mail)
        {
            // This local copy is the folder that the body-loading lambda below captures.
            Folder folderParam = folder;
            try
            {
                // Resolving the meeting mode comes before any mail processing. If the user cancels
                // the dialog, or online mode has no providers, nothing is downloaded and no form
                // opens.
                if (!TryResolveOnlineMeetingMode(folderParam, out OnlineMeetingMode resolvedMeetingMode))
                {
                    return;
                }

                DateTime dtNow = DateTime.Now;

                List<Attendee> eventAttendees = [];

                // Create Event's attendees from received mail addresses tos

                MailView mailView = new MailView(mail, null);

                // Picks the part of the mail used as its display body. Its content type decides
                // below whether a description is extracted.
                BestInformation bestInformation = BaseCommonOperations.GetBestDisplayInformation(mailView, false);
                string description = String.Empty;

                ContentType contentType = new ContentType(bestInformation.ContentType);

                // Only HTML or plain-text bodies become the description. Any other media type
                // leaves the description as the empty string.
                if (contentType.MediaType == "text/html" ||
                    contentType.MediaType == "text/plain")
                {
                    // GetBestBodyInTextFormat is tried first. If it returns null, MailBodyManager
                    // reads the body from the mail's block (account connection string, folder id,
                    // mail guid), using the main MIME part or else the mail's own part. A null
                    // result from both becomes an empty string.
                    Program.LongOperationService.InitOperation(
                        Resources.UI.Forms.DownloadingMessages,
                        _ =>
                        {
                            description = bestInformation.GetBestBodyInTextFormat() ??
                                          MailBodyManager.GetMailBody(
                                              bestInformation,
                                              new Block.MailBlock(
                                                  folderParam.Account.ConnectionString,
                                                  folderParam.Id,
                                                  mailView.Guid),
                                              contentType,
                                              bestInformation.MainMimePartView ?? mailView.MimePartView) ?? string.Empty;
                        });
                }

                // Every sender, To and CC address becomes a required participant whose status
                // still needs action. Each address is wrapped as a "mailto:" URI, and any address
                // that does not form an absolute URI is skipped.
                foreach (var mOF in AllMailAddresses(mail.Envelope))
                {
                    if (Uri.TryCreate("mailto:" + mOF.Address, UriKind.Absolute, out var uri))
                    {
                        eventAttendees.Add(new Attendee(
                            mOF.Name,
                            uri,
                            AttendeeType.Person,
                            AttendeeRole.ReqParticipant,
                            AttendeePartStatus.NeedsAction));
                    }
                }

                // Create Event's attachments from received mail attachments

                List<MailClient.Attachments.IAttachment> attachments = [];

                // Attachments are copied only if the target account neither lacks attachment
                // support nor restricts attachments. UnsupportedFieldsForAccount gives 0 for a
                // non-scheduling account, so such accounts always pass this test.
                if (!UnsupportedFieldsForAccount(folderParam.Account).HasFlag(UnsupportedFields.Attachments) &&
                    !UnsupportedFieldsForAccount(folderParam.Account)
                        .HasFlag(UnsupportedFields.RestrictedAttachments))
                {
                    FormLongOperation.InitOperation(
                        Resources.UI.Mail.SavingAttachment,
                        _ =>
                        {
                            // Enumerating attachments only when the attachment part count is above
                            // zero keeps the list empty for mails without attachments.
                            if (mailView.AttachmentPartsCount > 0)
                            {
                                foreach (MailClient.Attachments.IAttachment objAttachment in mailView.GetAttachments())
                                {
                                    attachments.Add(objAttachment);
                                }
                            }
                        }
                    );
                }

                // The event starts at the current local time and ends DefaultMeetingLength later,
                // both in the local time zone, each also given in UTC. For example, at 10:00 with
                // a 30-minute default, it runs 10:00–10:30. The title is the mail's subject, and
                // the attendees and attachments come from the steps above.
                EventComposer evntComposer = new EventComposer(
                    null,
                    null,
                    DateTime.UtcNow,
                    DateTime.SpecifyKind(dtNow, DateTimeKind.Unspecified),
                    dtNow.ToUniversalTime(),
                    TimeZoneInfo.Local,
                    DateTime.SpecifyKind(dtNow + folderParam.DefaultMeetingLength, DateTimeKind.Unspecified),
                    dtNow.ToUniversalTime() + folderParam.DefaultMeetingLength,
                    TimeZoneInfo.Local,
                    ScheduleStatus.Confirmed,
                    mail.Envelope.Subject,
                    description,
                    string.Empty,
                    null,
                    null,
                    eventAttendees,
                    string.Empty,
                    null,
                    ScheduleClass.None,
                    ScheduleTransparency.Opaque,
                    new TimeSpan(-1),
                    DateTime.MaxValue,
                    DateTime.MinValue,
                    DateTime.MinValue,
                    TimeZoneInfo.Local,
                    attachments);

                // The third argument matches the all-day flag of the other constructor calls, so
                // this event is not all-day. The form is filled from the composer below rather
                // than from these arguments alone.
                formEvent createEventForm = new formEvent(folderParam, dtNow, false);
                // When the current user has a scheduling role in the composed event and an account
                // was found, that account becomes the organizer. This happens before
                // LoadDataFromEvent, so the loaded form shows it.
                if (ScheduleRole.GetScheduleUserRole(evntComposer, out Accounts.ISchedulingAccount scheduleAccount, out Attendee scheduleAttendee) != ScheduleUserRole.None &&
                    scheduleAccount != null)
                {
                    evntComposer.OrganizerDisplayName = scheduleAccount.UserDisplayName;
                    evntComposer.OrganizerAddress = scheduleAccount.GetPrimaryUserAddress(folderParam);
                    evntComposer.OrganizerSentBy = scheduleAccount.SentByAddress;
                }

                createEventForm.LoadDataFromEvent(evntComposer);

                // The mode is assigned after loading and before Show, the same order the other
                // entry points use.
                createEventForm.formOnlineMeetingMode = resolvedMeetingMode;
                
                createEventForm.Show(); // To be able to show Restore Form control button

                // Both flags are set after the form is loaded and shown, so the prefilled data
                // counts as changed.
                createEventForm.Changed = true;
                createEventForm.SchedulingChanged = true;
            }
            catch (NotDownloadedException)
            {
                MessageBox.Show(
                    Resources.UI.Forms.ItemWasnTDownloaded,
                    Resources.UI.Forms.ErrorTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            catch (TargetInvocationException ex)
            {
                // Only a wrapped NotDownloadedException produces the message. Any other inner
                // exception ends here with no message.
                if (ex.InnerException is NotDownloadedException)
                {
                    MessageBox.Show(
                        Resources.UI.Forms.ItemWasnTDownloaded,
                        Resources.UI.Forms.ErrorTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Shows the event form
        /// </summary>
        public static void ShowEventForm(Folder folder, DateTime startEventDate, DateTime endEventDate, bool allday)
        {
            // Passes the given end date, so the constructor that takes both a start and an end is
            // used.
            ShowEventFormInternal(folder, startEventDate, endEventDate, allday);
        }

        /// <summary>
        /// Shows the event form
        /// </summary>
        public static void ShowEventForm(Folder folder, DateTime eventDate, bool allday)
        {
            // A null end makes ShowEventFormInternal use the constructor that takes only a start
            // date.
            ShowEventFormInternal(folder, eventDate, null, allday);
        }

        private static void ShowEventFormInternal(Folder folder, DateTime startEventDate, DateTime? endEventDate, bool allday)
        {
            // A read-only folder stops here with a warning, before the user is asked for a meeting
            // mode.
            if (folder.IsReadOnly)
            {
                MessageBox.Show(
                    Resources.UI.Controls_base.ReadOnlyEventFolderDescription,
                    Resources.UI.Controls_base.ReadOnlyEventFolderTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            if (!TryResolveOnlineMeetingMode(folder, out OnlineMeetingMode resolvedMeetingMode))
            {
                return;
            }

            formEvent eventForm;
            if (!endEventDate.HasValue)
            {
                eventForm = new formEvent(folder, startEventDate, allday);
            }
            else
            {
                // An end at exactly midnight is moved back one minute, so a range ending at 00:00
                // ends at 23:59 of the day before.
                if (endEventDate.Value.TimeOfDay.TotalMinutes == 0)
                {
                    endEventDate = endEventDate.Value.AddMinutes(-1);
                }

                eventForm = new formEvent(folder, startEventDate, endEventDate.Value, allday);
            }

            eventForm.formOnlineMeetingMode = resolvedMeetingMode;

            eventForm.Show(); // To be able to show Restore Form control button
        }

        private static bool TryResolveOnlineMeetingMode(Folder folder, out OnlineMeetingMode onlineMeetingMode)
        {
            // A stored value of -1 means no default has been chosen, and the user is asked each
            // time. Any other value is cast straight to OnlineMeetingMode.
            int defaultMeetingType = Program.Settings.DefaultMeetingType;

            OnlineMeetingMode? resolvedMeetingMode = defaultMeetingType != -1
                ? (OnlineMeetingMode)defaultMeetingType
                : null;

            // The out value is set before any branch, so every false return still leaves
            // StandardEvent in it.
            onlineMeetingMode = OnlineMeetingMode.StandardEvent;

            if (resolvedMeetingMode.HasValue)
            {
                // A stored Online default with no online meeting providers for this folder opens
                // the provider settings and cancels the open.
                if (resolvedMeetingMode.Value == OnlineMeetingMode.Online &&
                    !Schedule.CommonOperations.GetOnlineMeetingProvidersForFolder(folder).Any())
                {
                    UIUtils.OpenOnlineMeetingProvidersSettings(true);
                    return false;
                }

                onlineMeetingMode = resolvedMeetingMode.Value;
            }
            else
            {
                using (FormOptionSelect optionSelect = FormOptionSelect.Create(
                           Resources.UI.Forms.FormMeetingTypeTitle, Resources.UI.Forms.FormMeetingTypeCaption,
                           Resources.UI.Forms.FormMeetingTypeOptionTitle1,
                           Resources.UI.Forms.FormMeetingTypeOptionDescription1,
                           MultiResImageResources.Month, Resources.UI.Forms.FormMeetingTypeOptionTitle2,
                           Resources.UI.Forms.FormMeetingTypeOptionDescription2, MultiResImageResources.OnlineMeeting, true,
                           true))
                {
                    // Option 0 means a standard event, and any other option means online. Closing
                    // the dialog without OK cancels the open.
                    if (optionSelect.ShowDialog() == DialogResult.OK)
                    {
                        onlineMeetingMode = optionSelect.SelectedOption == 0
                            ? OnlineMeetingMode.StandardEvent
                            : OnlineMeetingMode.Online;

                        // With AlwaysUse checked, the choice is stored as DefaultMeetingType, so
                        // later calls take the stored-value branch and skip this dialog.
                        if (optionSelect.AlwaysUse)
                            Program.Settings.DefaultMeetingType = (int)onlineMeetingMode;

                        // This provider check runs after the choice may already have been stored.
                        // A saved Online default therefore stays saved even when this open is
                        // cancelled.
                        if (onlineMeetingMode == OnlineMeetingMode.Online &&
                            Schedule.CommonOperations.GetOnlineMeetingProvidersForFolder(folder).Count == 0)
                        {
                            UIUtils.OpenOnlineMeetingProvidersSettings(true);
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Shows the event form with with prefilled attendees
        /// </summary>
        public static void ShowEventForm(Folder folder, IEnumerable<Contact.IContact> attendees)
        {
            // This overload does no read-only check and no meeting-mode prompt. The form is shown
            // with the contacts already filled in as attendees.
            var form = new formEvent(folder, attendees);
            form.Show(); // To be able to show Restore Form control button

            // SchedulingChanged is set only when at least one attendee was added, and only after
            // the form is shown.
            if (form.attendees.Any())
            {
                form.SchedulingChanged = true;
            }
        }

        /// <summary>
        /// Shows the event form
        /// </summary>
        public static void ShowEventForm(
            MailClient.Schedule.Event.IEvent evnt,
            InitialFocus initialFocus = InitialFocus.General,
            Folder targetFolder = null,
            Action saveAction = null)
        {
            // Only EventItem instances are tracked in openedEventForms. Any other IEvent
            // implementation always gets a new form.
            EventItem evntItem = evnt as EventItem;

            if (evntItem != null)
            {
                // If the item already has a form that is not disposed, that form is restored and
                // returned. In that case, this call's targetFolder, saveAction and initialFocus
                // are not applied. A disposed entry is removed, and a new form is created.
                int index = openedEventForms.FindIndex(x => x.Key == evntItem);

                if (index >= 0)
                {
                    KeyValuePair<EventItem, Form> kvp = openedEventForms[index];

                    if (!kvp.Value.IsDisposed)
                    {
                        CommonUIUtils.Restore(kvp.Value); // To be able to show Restore Form control button
                        return;
                    }
                    else
                    {
                        openedEventForms.RemoveAt(index);
                    }
                }
            }

            var form = new formEvent(evnt, targetFolder) { saveAction = saveAction };
            if (form.saveAction != null)
            {
                // The handler reads form.saveAction each time the item is saved, not just when it
                // is attached.
                form.ItemSaved += (_, _) => form.saveAction();
            }

            if (evntItem != null)
            {
                // Registering the pair and hooking FormClosed together makes sure every tracked
                // form removes its own entry when it closes.
                openedEventForms.Add(new KeyValuePair<EventItem, Form>(evntItem, form));
                form.FormClosed += form_FormClosed;
            }

            CommonUIUtils.Restore(form); // To be able to show Restore Form control button

            // The scheduling focus is applied after the form is restored. It moves focus to the
            // attendee box and clears the flag that would otherwise move focus to the web browser
            // once it is created.
            if (initialFocus == InitialFocus.Scheduling)
            {
                form.shouldFocusWebBrowserWhenCreated = false;
                form.controlAttendeeTextBox.Focus();
            }
        }
        #endregion

        #region MailMethods

        /// <summary>
        /// A lazy iterator that yields the sender first, then each To address, then each CC
        /// address, in that order.
        /// </summary>
        static IEnumerable<MailAddress> AllMailAddresses(MailClient.Mail.IMailEnvelope envelope)
        {
            yield return envelope.From;
            
            foreach (var item in envelope.To)
            {
                yield return item;
            }

            foreach (var item in envelope.CC)
            {
                yield return item;
            }
        }
        #endregion

        private static void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Matches by form reference and removes only the first matching entry, if any.
            int index = openedEventForms.FindIndex(x => x.Value == sender as Form);

            if (index >= 0)
            {
                openedEventForms.RemoveAt(index);
            }
        }

        /// <summary>
        /// Gets a value indicating what properties are unsupported by the given account
        /// </summary>
        private static UnsupportedFields UnsupportedFieldsForAccount(Accounts.IAccount account)
        {
            // A null account or one that is not a scheduling account matches the discard case and
            // gives 0, meaning no fields are flagged as unsupported.
            return account switch
            {
                Accounts.ISchedulingAccount schedulingAccount => schedulingAccount.UnsupportedEventFields,
                _ => 0
            };
        }

        private IEnumerable<ScheduleTransparency> SupportedTransparency()
        {
            // Returns null when no folder is selected or its account is not a scheduling account,
            // so any caller must handle null.
            return (stripButtonEventFolders_Folder.SelectedFolder?.Account as Accounts.ISchedulingAccount)
                ?.SupportedTransparency;
        }
    }
}
