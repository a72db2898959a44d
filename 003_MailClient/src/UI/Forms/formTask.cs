
/*
 * Opens a window for creating or editing a single task, either new (empty, with a preset due date,
 * or prefilled from a mail) or an existing TaskItem. The static ShowTaskForm overloads build the
 * form, and the overload for an existing task reuses a window already open for an equal task
 * through openedTaskForms, whose entries are removed again on FormClosed. Every instance
 * constructor chains to the parameterless one, which wires up images, the description editor
 * toolbar, move/copy history menus and the settings subscription. Each then picks the target
 * folder, sets up the recurrence combo, and ends by resetting Changed so its own setup does not
 * count as a user edit. Dispose detaches the folder callbacks and the shared or static event
 * handlers.
 */
using Licensing.Zaltavex;

using MailClient.Abstractions.UI.Schedule;

using MailClient.Accounts;


using MailClient.Attachments;

using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlToolStrip;


using static MailClient.Extensions;

using MailClient.Mail;

using MailClient.RestoreState;

using MailClient.Schedule;
using MailClient.Schedule.Attendee;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Task;
using MailClient.Schedule.TimeZone;

using MailClient.Settings;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Application.Task;
using MailClient.Storage.Mail;
using MailClient.Storage.Task;

using MailClient.UI.Controls;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Controls.ToolStripButtons;
using MailClient.UI.Controls.ToolStripMenuItems;
using MailClient.UI.Mail;
using CommonOperations = MailClient.Abstractions.UI.Schedule.CommonOperations;

using MailClient.Utils;

using MailClient.VObject;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using UIResources = MailClient.Resources.UI;
using UIForms = MailClient.Resources.UI.Forms;
using UIUserControls = MailClient.Resources.UI.UserControls;
using UIControls = MailClient.Resources.UI.Controls;
using UIMenus = MailClient.Resources.UI.Menus;
using UISchedule = MailClient.Resources.UI.Schedule;
using UIMail = MailClient.Resources.UI.Mail;
using MessageBox = MailClient.Common.UI.MessageBox;
using DateTimePicker = MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker;

namespace MailClient.UI.Forms;

[AppContextForm]
public partial class formTask : BorderlessBaseFormWithToolbar {
    #region Form UI

    /// <summary>
    /// Separate dirty flags that the Changed property combines with comboRecurrence.Changed.
    /// </summary>
    protected bool
        anythingChanged,
        schedulingChanged,
        startEndChanged;

    /// <summary>
    /// Assigned only by the constructor that opens an existing task; the folder-based constructors
    /// leave it unset.
    /// </summary>
    protected TaskItem task;
    /// <summary>
    /// True for every new task; for an existing task only when it is a recurrence master or a
    /// single item, and when false the recurrence label and combo are hidden.
    /// </summary>
    protected bool editRecurrence;

    /// <summary>
    /// Target folder, usually the result of AccountUtils.GetSubstituteFolder for the folder passed
    /// in, and also the source of the account given to comboRecurrence.
    /// </summary>
    protected Folder folder;

    protected DateTime
        oldStart,
        oldEnd;

    protected List<Attendee> attendees = new();

    private TimeSpan lastSuccessfulTimeDuration;
    private string? descriptionToLoad;
    private bool changingStartTime, changingDueTime;

    private int origMinWidth = -1;

    /// <summary>
    /// Both zones start as TimeZoneConvert.Floating until something assigns a concrete zone.
    /// </summary>
    private TimeZoneInfo StartTimezone = TimeZoneConvert.Floating;
    private TimeZoneInfo DueTimezone = TimeZoneConvert.Floating;

    private bool shouldFocusWebBrowserWhenCreated;

    /// <summary>
    /// Captured from Text right after InitializeComponent, so it holds the designer caption before
    /// any task data is loaded.
    /// </summary>
    private readonly string defaultTitle;

    private System.ComponentModel.IContainer components;
    private controlMessageEditor text_General_Description;
    private RightAlignedLabel label_Title;
    private DateTimePicker date_General_DueDate;
    private DateTimePicker date_General_StartDate;
    private RightAlignedLabel label_Complete;
    private ComboBoxPercentage numeric_General_Percent;
    private RightAlignedLabel label_Location;
    private DateTimePicker date_General_ReminderTime;
    private DateTimePicker date_General_ReminderDate;
    private RightAlignedLabel label_Category;
    private RightAlignedLabel label_Status;
    private RightAlignedLabel label_Notes;
    private RightAlignedLabel label_Start;
    private RightAlignedLabel label_Reminder;
    private RightAlignedLabel label_Due;
    private ComboBoxCategory combo_General_Category;
    private RealPosition realPosition1;
    private ControlCheckBox check_Private;
    private ControlSpellCheckTextBox text_General_Subject;
    private ControlLocationTextBox text_General_Location;
    private RightAlignedLabel label_Attachments;
    private ControlAttachmentsNonMail controlAttachments;
    private ControlButton toolStripButton_BrowseFiles;
    private RightAlignedLabel label_Recurrence;
    private TableLayoutPanelEx tableLayoutPanel_Main;
    private TableLayoutPanelEx tableLayoutPanel2;
    private RightAlignedLabel label_AssignTo;
    private ControlAttendeeTextBox controlAttendeeTextBox;
    private TableLayoutPanelEx tableLayout_Assign;
    private ComboRecurrence comboRecurrence;
    private ComboBoxWithDataGrid combo_General_Status;
    private ContextMenuStripEx contextMenuPartStatus;
    private ToolStripMenuItemEx menuItem_PartStatus_Accepted;
    private ToolStripMenuItemEx menuItem_PartStatus_Declined;
    private ToolStripMenuItemEx menuItem_PartStatus_Tentative;
    private ToolStripMenuItemEx menuItem_PartStatus_Completed;
    private ToolStripMenuItemEx menuItem_PartStatus_InProgress;
    private ControlDisplayContactContainer controlDisplayContactContainer;
    private LinkLabelEx linkLabel_AdvancedOptions;
    private ToolStripItemsLoader toolStripItemsLoader_HtmlEditor;
    private ControlToolStripButton stripButton_Attachment;
    private ControlToolStripButtonTaskFolders stripButtonTaskFolders_Folder;
    private ToolStripMenuItemEx menuItem_Menu_File;
    private ToolStripMenuItemEx menuItem_Menu_File_Save;
    private ToolStripMenuItemEx menuItem_Menu_File_SaveAs;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItemEx menuItem_Menu_File_Print;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItemEx menuItem_Menu_File_Close;
    private ToolStripMenuItemEx menuItem_Menu_Task;
    private ToolStripSelectCategory menuItem_Menu_Task_Tag;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItemEx menuItem_Menu_Task_Reply;
    private ToolStripMenuItemEx menuItem_Menu_Task_ReplyAll;
    private ToolStripMenuItemEx menuItem_Menu_Task_Forward;
    private ToolStripMenuItemEx menuItem_Menu_Task_SendEmail;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripMenuItemEx menuItem_Menu_Task_CopyToFolder;
    private ToolStripMenuItemEx menuItem_Menu_Task_MoveToFolder;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItemEx menuItem_Menu_Task_ShowAsIcal;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItemEx menuItem_Menu_Task_Delete;
    private ToolStripMenuItemEx menuItem_Menu_Tools;
    private ToolStripMenuItemEx menuItem_Menu_Tools_SpellCheckLanguage;
    private ToolStripMenuItemEx menuItem_Menu_Tools_UseAutomaticSpellCheck;
    private ToolStripMenuItemEx menuItem_Menu_Tools_CheckSpelling;
    private ToolStripMenuItemEx menuItem_Menu_Tools_NextMisspelled;
    private ToolStripMenuItemEx menuItem_Menu_Tools_MarkAllMisspelled;
    private ToolStripSeparator separator_Menu_Tools_Translate;
    private ToolStripMenuItemEx menuItem_Menu_Tools_Translate;
    private ControlToolStrip controlToolStrip_Caption;
    private ControlToolStripButtonMenu toolStripButton_Menu;
    private ToolStripMenuItemEx menuItem_Menu_Task_ForwardAsICal;
    private ControlToolStripButton stripButton_Signatures;
    private ControlToolStripButton stripButton_QuickTexts;
    private ControlToolStripSeparator stripSeparator_SignaturesQuickTexts;

    /// <summary>
    /// Reads true if any of the four sources is set, including the recurrence combo's own flag. The
    /// setter is asymmetric: assigning false clears all four, but assigning true sets only
    /// anythingChanged. For example, after Changed = true followed by Changed = false, the getter
    /// returns false even if the recurrence combo had been edited.
    /// </summary>
    private bool Changed {
        get => (anythingChanged || comboRecurrence.Changed || schedulingChanged || startEndChanged);
        set {
            if (!value) {
                anythingChanged = false;
                comboRecurrence.Changed = false;
                schedulingChanged = false;
                startEndChanged = false;
            } else {
                anythingChanged = true;
            }
        }
    }

    private bool itemDeleted, itemModified;

    private Attendee? organizer;

    /// <summary>
    /// Follows the folder currently chosen in the folder button, not the folder field, so it
    /// changes as soon as the user picks another folder; a null folder passes a null account on.
    /// </summary>
    private bool SupportsHtml => AccountSupportsHtml(stripButtonTaskFolders_Folder.SelectedFolder?.Account);

    private UnsupportedFields UnsupportedFields => UnsupportedFieldsForAccount(stripButtonTaskFolders_Folder.SelectedFolder?.Account);

    /// <summary>
    /// An account that is null or does not implement ISchedulingAccount yields
    /// UnsupportedFields.None, so every task field is treated as supported.
    /// </summary>
    private static UnsupportedFields UnsupportedFieldsForAccount(IAccount? account) {
        var schedulingAccount = account as ISchedulingAccount;

        return schedulingAccount?.UnsupportedTaskFields ?? UnsupportedFields.None;
    }

    private Folder? callbacksFolder;
    private TimeZoneInfo? oldStartTimeZone;

    private FormMode formMode;

    private FocusedUIItem focusedItem;

    private event EventHandler? ItemSaved;

    /// <summary>
    /// Called as an extension on a possibly null account, passing the program-wide account manager
    /// and the Task item type.
    /// </summary>
    private static bool AccountSupportsHtml(IAccount? account) {
        return account.AccountSupportsHtml(MailClient.Program.AccountManager, ItemType.Task);
    }

    /// <summary>
    /// Builds a new task from a mail: the subject comes from the envelope and the body from the
    /// best display part. Attachments are copied when the folder's account accepts them. The
    /// organizer is filled from the scheduling account when the user has a role. The form is then
    /// shown already marked as changed.
    /// </summary>
    public static void ShowTaskForm(Folder? folder, MailClient.Mail.IMail mail) {
        try {
            var attendeesFromMailTo = new List<Attendee>();
            var mailView = new MailView(mail, null);
            var bestInformation = BaseCommonOperations.GetBestDisplayInformation(mailView, false);

            var description = string.Empty;
            var contentType = new ContentType(bestInformation.ContentType);
            // The body is loaded only when the best display part is HTML or plain text; any other
            // type leaves the description empty.
            if (contentType.MediaType == "text/html" || contentType.MediaType == "text/plain") {
                MailClient.Program.LongOperationService.InitOperation(UIForms.DownloadingMessages, token => {
                    try {
                        // Runs inside a long operation with a progress prompt. An
                        // ArgumentException from GetBestBody is swallowed, so the task is still
                        // created, just with an empty description.
                        description = MailUtils.GetBestBody(mailView, true);
                    } catch (ArgumentException) {}
                });
            }

            // With autofill on, start is today at midnight and due is tomorrow at midnight; with
            // it off both stay default(DateTime).
            var defaultStartValue = MailClient.Program.Settings.TasksAutofillStart ? DateTime.Now.Date : default;
            var defaultEndValue = MailClient.Program.Settings.TasksAutofillEnd ? DateTime.Now.Date.AddDays(1d) : default;

            // The reminder is derived from the folder's default task reminder advance and may come
            // back null, which is handled when the composer is built.
            var reminderAdvance = CommonOperations.CalculateReminderAdvance(folder.DefaultTaskReminderAdvance);

            var attachments = new List<IAttachment>();
            // Preloading attachments
            if (!UnsupportedFieldsForAccount(folder.Account).HasFlag(UnsupportedFields.Attachment)) {
                // Each mail attachment is copied into an AttachmentComposer of type File. This
                // happens under a long operation so the content streams are read before the form
                // opens.
                FormLongOperation.InitOperation(UIMail.SavingAttachment, token => {
                    mailView.Attachments.LongForEach((item) => {
                        // The Size value is read and discarded, so only the getter's side effect
                        // matters here.
                        _ = item.Size;

                        if (item is AttachmentView view) {
                            try {
                                // A view that has a message but no attachment object gets one
                                // looked up by its index, and it is kept only when it is a
                                // TnefHtmlAttachment. A ManagedItemException in the lookup is
                                // ignored and the item is still added below.
                                if (view.Attachment is null && view.Message is not null) {
                                    var attachment = view.Message.Attachments.ElementAt(view.Index);
                                    if (attachment is TnefHtmlAttachment) {
                                        view.Attachment = attachment;
                                    }
                                }
                            } catch (ManagedItemException) {}
                        }

                        // A missing file name becomes an empty string; the content stream and MIME
                        // type are taken straight from the view.
                        attachments.Add(new AttachmentComposer(MailClient.Attachments.AttachmentType.File, item.FileName ?? string.Empty, string.Empty, item.ContentStream, null, item.MimeType));
                    });
                });
            }

            // Start and due are passed twice: once as wall time with Unspecified kind and once
            // converted to UTC, both tied to the local time zone. A missing reminder becomes
            // DateTime.MaxValue, and status is Confirmed.
            var taskParams = new TaskComposer(null, null, DateTime.UtcNow,
                DateTime.SpecifyKind(defaultStartValue, DateTimeKind.Unspecified),
                defaultStartValue.ToUniversalTime(), TimeZoneInfo.Local,
                DateTime.SpecifyKind(defaultEndValue, DateTimeKind.Unspecified),
                defaultEndValue.ToUniversalTime(),
                TimeZoneInfo.Local, DateTime.MinValue, 0, ScheduleStatus.Confirmed, mail.Envelope.Subject, description,
                string.Empty, null,
                Array.Empty<string>(), attendeesFromMailTo, string.Empty, url: null, ScheduleClass.None,
                ScheduleTransparency.Default, new TimeSpan(-1L),
                reminderAdvance?.ToUniversalTime() ?? DateTime.MaxValue, DateTime.MinValue, DateTime.MinValue,
                TimeZoneInfo.Local, attachments);

            var tsk = new formTask(folder);
            var schObject = taskParams as IScheduleObject;

            // Only when the user has a scheduling role and an account was resolved are the
            // organizer name, primary address for this folder and sent-by address copied from that
            // account.
            var userRole = ScheduleRole.GetScheduleUserRole(schObject, out var schAccount, out var organizerAttendee);
            if (userRole != ScheduleUserRole.None) {
                if (schAccount is not null) {
                    taskParams.OrganizerDisplayName = schAccount.UserDisplayName;
                    taskParams.OrganizerAddress = schAccount.GetPrimaryUserAddress(folder);
                    taskParams.OrganizerSentBy = schAccount.SentByAddress;
                }
            }

            // Changed is set after loading because the folder constructor cleared it. This way the
            // prefilled, not yet stored task counts as modified.
            tsk.LoadDataFromTask(taskParams);
            tsk.Changed = true;
            tsk.Show();
        } catch (NotDownloadedException) {
            MessageBox.Show(UIForms.ItemWasnTDownloaded, UIForms.ErrorTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        } catch (TargetInvocationException tex) {
            if (tex.InnerException is NotDownloadedException) {
                MessageBox.Show(UIForms.ItemWasnTDownloaded, UIForms.ErrorTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }

    public static void ShowTaskForm(Folder? folder) {
        var tsk = new formTask(folder);
        tsk.Show();
    }

    /// <summary>
    /// Due is assigned after the constructor runs, so it overrides the autofill due date that the
    /// constructor set.
    /// </summary>
    public static void ShowTaskForm(Folder? folder, DateTime dueDate) {
        var tsk = new formTask(folder) { Due = dueDate };
        tsk.Show();
    }

    /// <summary>
    /// Opens an existing task in at most one window: a registered form whose key Equals the task is
    /// restored and nothing new is created. New forms are registered before Restore, and their
    /// FormClosed handler removes them again.
    /// </summary>
    public static void ShowTaskForm(
        TaskItem task,
        Folder? targetFolder = null,
        Action? saveAction = null,
        FocusedUIItem focused = FocusedUIItem.Unset
    ) {
        foreach (var item in openedTaskForms) {
            if (item.Key.Equals(task)) {
                item.Value.Restore();
                return;
            }
        }

        var form = new formTask(task, targetFolder, focused);
        if (saveAction != null) {
            // The optional callback is wrapped as an ItemSaved handler, so it runs whenever this
            // form raises that event.
            form.ItemSaved += (a, b) => saveAction.Invoke();
        }
        openedTaskForms.Add(new KeyValuePair<TaskItem, formTask>(task, form));
        form.FormClosed += form_FormClosed;
        form.Restore();
    }

    /// <summary>
    /// Removes the first entry whose form is the sender. The loop exits right after Remove, so
    /// enumeration does not continue over the modified collection.
    /// </summary>
    private static void form_FormClosed(object sender, FormClosedEventArgs e) {
        foreach (var item in openedTaskForms) {
            if (item.Value == sender) {
                openedTaskForms.Remove(item);
                break;
            }
        }
    }

    /// <summary>
    /// Shared setup used by every other constructor: it assigns images and places the signature,
    /// quick text and attachment buttons into the description editor toolbar.
    /// </summary>
    private formTask() {
        InitializeComponent();

        stripButton_ActionButton.ImageList = MultiResImageResources.Save;
        stripButton_Attachment.ImageList =
        toolStripButton_BrowseFiles.ImageList = MultiResImageResources.Attachment;

        menuItem_PartStatus_Accepted.ImageList = MultiResImageResources.Tick;
        menuItem_PartStatus_Declined.ImageList = ImageResources.Cross;
        menuItem_PartStatus_Tentative.ImageList = MultiResImageResources.Tentative;
        menuItem_PartStatus_Completed.ImageList = MultiResImageResources.Completed;
        menuItem_PartStatus_InProgress.ImageList = MultiResImageResources.Inprogress;

        // Program settings and folder histories are touched only at run time; in the designer this
        // block is skipped.
        if (!UIUtils.DesignMode) {
            // The initial simple or advanced layout comes from a user setting; the task
            // constructor may still force advanced afterwards.
            setFormMode(MailClient.Program.Settings.TaskDetailShowInAdvancedMode ? FormMode.Advanced : FormMode.Simple);
            MailClient.Program.MoveToFolderHistory.SetupMenuItemEvents(menuItem_Menu_Task_MoveToFolder, FolderType.Task,
                f => MoveOrCopyToFolder(f, true));
            MailClient.Program.CopyToFolderHistory.SetupMenuItemEvents(menuItem_Menu_Task_CopyToFolder, FolderType.Task,
                f => MoveOrCopyToFolder(f, false));
            stripButton_QuickTexts.ImageList = MultiResImageResources.Quicktext;
            stripButton_Signatures.ImageList = MultiResImageResources.Signature;
            UISettingsManager.SettingsChanged += UISettingsManager_SettingsChanged;
        }

        combo_General_Status.SelectedIndex = 0;
        defaultTitle = Text;
        organizer = null;

        // Signatures, quick texts and a separator take toolbar positions 0 to 2 before the HTML
        // editor items are loaded.
        text_General_Description.Toolbar.Items.Insert(0, stripButton_Signatures);
        text_General_Description.Toolbar.Items.Insert(1, stripButton_QuickTexts);
        text_General_Description.Toolbar.Items.Insert(2, stripSeparator_SignaturesQuickTexts);
        text_General_Description.Toolbar.ItemGroups.Insert(0, new ToolStripItemGroup { GroupName = stripButton_QuickTexts.GroupKey });

        toolStripItemsLoader_HtmlEditor.ToolStrip = text_General_Description.Toolbar;
        toolStripItemsLoader_HtmlEditor.Load();

        // Inserted at 0 after loading, so the attachment button ends up ahead of the signature
        // button.
        text_General_Description.Toolbar.Items.Insert(0, stripButton_Attachment);
        text_General_Description.Toolbar.ItemGroups.Insert(0, new ToolStripItemGroup { GroupName = stripButton_Attachment.GroupKey });
        // The attachment group is appended to the loader's ';'-separated IgnoredGroups.
        toolStripItemsLoader_HtmlEditor.IgnoredGroups += ";" + stripButton_Attachment.GroupKey;
        text_General_Description.Toolbar.RefreshGroups();

        // Pasted or dropped images are embedded as base64 in the HTML. Drag events over the editor
        // are routed to the form's own drag handlers, so dropping onto the editor acts like
        // dropping onto the form.
        text_General_Description.WebBrowser.InsertImagesAsBase64Encoded = true;
        text_General_Description.WebBrowser.DragEnter += (sender, e) => OnDragEnter(e);
        text_General_Description.WebBrowser.DragDrop += (sender, e) => OnDragDrop(e);

        menuItem_Menu_File_Print.ImageList = MultiResImageResources.Print;
        menuItem_Menu_File_Save.ImageList = MultiResImageResources.Save;
        menuItem_Menu_Task_MoveToFolder.ImageList = MultiResImageResources.MoveToFolder;
        menuItem_Menu_Task_CopyToFolder.ImageList = MultiResImageResources.CopyToFolder;
        menuItem_Menu_Task_Tag.ImageList = MultiResImageResources.TagOutline;
        menuItem_Menu_Task_Delete.ImageList = MultiResImageResources.Trash;
        menuItem_Menu_Task_Reply.ImageList = MultiResImageResources.Reply;
        menuItem_Menu_Task_ReplyAll.ImageList = MultiResImageResources.ReplyAll;
        menuItem_Menu_Task_Forward.ImageList = MultiResImageResources.Forward;
        menuItem_Menu_Tools_SpellCheckLanguage.ImageList = MultiResImageResources.SpellcheckLanguage;
        menuItem_Menu_Tools_CheckSpelling.ImageList = MultiResImageResources.Spellcheck;

        ReloadDropDownButtonQuickText();
        ReloadDropDownButtonSignature();
    }

    /// <summary>
    /// Sets up a new task in the given folder, or in its substitute task folder. Start and due
    /// follow the autofill settings, and the reminder follows the folder's default advance or is
    /// cleared when none applies. Changed is reset last, so these programmatic assignments are not
    /// treated as edits.
    /// </summary>
    private formTask(Folder? folder) : this() {
        if (folder != null) {
            folder = AccountUtils.GetSubstituteFolder(folder, FolderType.Task);
        }
        editRecurrence = true;
        this.folder = folder;
        comboRecurrence.Account = folder?.Account;
        comboRecurrence.Start = DateTime.Now;

        Start = MailClient.Program.Settings.TasksAutofillStart ? DateTime.Now.Date : default;
        Due = MailClient.Program.Settings.TasksAutofillEnd ? DateTime.Now.Date.AddDays(1d) : default;

        var reminderAdvance = CommonOperations.CalculateReminderAdvance(folder?.DefaultTaskReminderAdvance);
        if (reminderAdvance.HasValue) {
            safeSetDateTimePickerValue(date_General_ReminderDate, date_General_ReminderTime, reminderAdvance.Value);
        } else {
            // With no default advance, both reminder pickers are set to null, leaving the task
            // without a reminder.
            date_General_ReminderDate.NullableValue = date_General_ReminderTime.NullableValue = null;
        }

        stripButtonTaskFolders_Folder.SelectedFolder = folder;
        Changed = false;
    }

    /// <summary>
    /// Handlers are detached even when disposing is false. The culture, settings and system locale
    /// events outlive the form, and SystemEvents.LocaleChanged is static, so a handler left
    /// attached would keep the form referenced.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        DetachFolderCallbacks();
        CultureChanger.Instance.CultureChanged -= Instance_CultureChanged;
        if (!UIUtils.DesignMode) {
            UISettingsManager.SettingsChanged -= UISettingsManager_SettingsChanged;
        }
        SystemEvents.LocaleChanged -= SystemEvents_LocaleChanged;
        base.Dispose(disposing);
    }

    /// <summary>
    /// Opens an existing task. Passing a target folder for a task that already sits in a physical
    /// folder throws ArgumentException. A physical folder is replaced by its substitute task
    /// folder; otherwise the target folder is used.
    /// </summary>
    private formTask(TaskItem task, Folder? targetFolder = null, FocusedUIItem focused = FocusedUIItem.Unset) : this() {
        focusedItem = focused;
        this.task = task;

        if (this.task.Folder.IsPhysical) {
            if (targetFolder != null) {
                throw new ArgumentException("this.task.Folder.IsPhysical && targetFolder != null");
            }
            folder = this.task.Folder.IsPhysical
                ? AccountUtils.GetSubstituteFolder(this.task.Folder, FolderType.Task)
                : UIUtils.GetDefaultFolderTask();
        } else {
            folder = targetFolder;
        }

        comboRecurrence.Account = folder?.Account;
        editRecurrence = this.task.Type == RecurringItemType.Master || this.task.Type == RecurringItemType.Single;
        if (!editRecurrence) {
            label_Recurrence.Visible = comboRecurrence.Visible = false;
        }

        stripButtonTaskFolders_Folder.SelectedFolder = folder;
        // Folder callbacks are attached before the data is loaded, and Changed is reset after it,
        // so loading does not leave the form dirty.
        AttachFolderCallbacks();
        LoadDataFromTask(this.task);
        Changed = false;

        // Asking to focus the notes or assignment field switches the form to advanced mode.
        if (focused == FocusedUIItem.Notes || focused == FocusedUIItem.Assign) {
            setFormMode(FormMode.Advanced);
        }
    }

    #endregion
}
