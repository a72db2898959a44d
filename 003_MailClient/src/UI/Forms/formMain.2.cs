namespace MailClient.UI.Forms;

using System;
using System.ComponentModel;
using global::MailClient.Common.Abstractions;
using global::MailClient.Common.Extensions;
using global::MailClient.Common.Utils;
using global::MailClient.Protocols.AI;
using global::MailClient.UI.Actions;
using global::MailClient.UI.Controls.ControlAccounts;
using global::MailClient.UI.Controls.ControlAttachments;
using global::MailClient.UI.Controls.ControlCalendar.Forms;
using global::MailClient.UI.Controls.ControlCalendar.UserControls;
using global::MailClient.UI.Controls.ControlFolderPreview;
using global::MailClient.UI.Controls.ControlGifPanel;
using global::MailClient.UI.Controls.ControlImages;
using global::MailClient.UI.Controls.ControlItem;
using global::MailClient.UI.Controls.ControlItems;
using global::MailClient.UI.Controls.ControlMail;
using global::MailClient.UI.Controls.ControlMailView;
using global::MailClient.UI.Controls.ControlMessageLabel;
using global::MailClient.UI.Controls.ControlMessageList;
using global::MailClient.UI.Controls.ControlMessages;
using global::MailClient.UI.Controls.ControlMessageSystem;
using global::MailClient.UI.Controls.ActiveSpine;
using global::MailClient.UI.Controls.ControlMessageTypingIndicator;
using global::MailClient.UI.Controls.LeftSpine;
using global::MailClient.UI.Controls.ControlMiniature;
using global::MailClient.UI.Controls.ControlMobilePreview;
using global::MailClient.UI.Controls.ControlNote;
using global::MailClient.UI.Controls.ControlNoteView;
using global::MailClient.UI.Controls.ControlNotifyInfo;
using global::MailClient.UI.Controls.ControlNotifyInfoMarquee;
using global::MailClient.UI.Controls.ControlOther;
using global::MailClient.UI.Controls.DatePicker2;
using global::MailClient.UI.Controls.DatePicker3;
using global::MailClient.UI.Controls.DatePicker4;
using global::MailClient.UI.Controls.ControlProgress;
using global::MailClient.UI.Controls.ControlRecurrence;
using global::MailClient.UI.Controls.ControlSaveUndo;
using global::MailClient.UI.Controls.ControlScheduleMeeting;
using global::MailClient.UI.Controls.ControlStringCollectionEditor;
using global::MailClient.UI.Controls.ControlThreads;
using global::MailClient.UI.Controls.ControlPlayer;
using global::MailClient.UI.Controls.ControlToolTip;
using global::MailClient.UI.Controls.ControlSignature;
using global::MailClient.UI.Controls.ControlTextBox;
using global::MailClient.UI.Controls.ControlTextSearch;
using global::MailClient.UI.Controls.ControlToolbarDropDown;
using global::MailClient.UI.Controls.ControlTooltipInfo;
using global::MailClient.UI.Controls.EnterSpine;
using global::MailClient.UI.Controls.FooterLinks;
using global::MailClient.UI.Controls.FooterMessage;
using global::MailClient.UI.Controls.Miniature;
using global::MailClient.UI.Controls.MobileApps;
using global::MailClient.UI.Controls.ControlQuickActions;
using global::MailClient.UI.Overlays.ActiveSpine;
using global::MailClient.UI.Overlays.Calendar;
using global::MailClient.UI.Overlays.EnterSpine;
using global::MailClient.UI.Overlays.Folders;
using global::MailClient.UI.Overlays.GlobalSearch;
using global::MailClient.UI.Overlays.ImagesGalery;
using global::MailClient.UI.Overlays.ImportWizard;
using global::MailClient.UI.Overlays.LeftSpine.AccountServices;
using global::MailClient.UI.Overlays.LeftSpine.Accounts;
using global::MailClient.UI.Overlays.LeftSpine.ChatPresence;
using global::MailClient.UI.Overlays.LeftSpine.Navigation;
using global::MailClient.UI.Overlays.LeftSpine.NavigationSettings;
using global::MailClient.UI.Overlays.LeftSpine.QuickActions;
using global::MailClient.UI.Overlays.LeftSpine.SocialChat;
using global::MailClient.UI.Overlays.Notifications;
using global::MailClient.UI.Overlays.Notifications.HelpCenterAlerts;
using global::MailClient.UI.Overlays.QuickSettings;
using global::MailClient.UI.Overlays.ReadReceipts;
using global::MailClient.UI.Overlays.RightSpine;
using global::MailClient.UI.Overlays.RightSpine.QuickSettings;
using global::MailClient.UI.Overlays.SearchMessage;
using global::MailClient.UI.Overlays.Signature;
using global::MailClient.UI.Overlays.SmartCompose;
using global::MailClient.UI.Overlays.TimePicker;
using global::MailClient.UI.Overlays.ToolbarDropDown;
using global::MailClient.UI.Overlays.Translate;
using global::MailClient.UI.Controls.RightSpine;
using global::MailClient.UI.Controls.EmojiPicker;
using OfflineTesting;
using System.Text.Json;

public partial class formMain : BorderlessBaseFormWithToolbar, IToolStripEditable
{
    /// <summary>
    /// Concrete sidebar control for the right side of the main window. SideBar exposes this same
    /// instance through its ControlSidebar type, so both names always refer to one object.
    /// </summary>
    private global::MailClient.UI.Controls.RightSpine.RightSpine rightSpine;

    /// <summary>
    /// Read-only view of rightSpine typed as ControlSidebar. The implicit conversion compiles only
    /// while RightSpine derives from ControlSidebar. It returns null until rightSpine is assigned,
    /// so callers must not use it before the field is set.
    /// </summary>
    private global::MailClient.UI.Controls.ControlSidebar.ControlSidebar SideBar => this.rightSpine;

    /// <summary>
    /// When true, the left sidebar is kept collapsed. The DefaultValue attribute matches the
    /// initializer, which lets the designer treat false as the default and skip writing it out. The
    /// two must be changed together.
    /// </summary>
    [DefaultValue(false)]
    public bool LeftSidebarForceMinimized { get; set; } = false;

    /// <summary>
    /// Same rule as the left flag, applied to the right sidebar. The designer omits the value when
    /// it is false, so the initializer and the attribute have to agree.
    /// </summary>
    [DefaultValue(false)]
    public bool RightSidebarForceMinimized { get; set; } = false;

    /// <summary>
    /// Raised to announce that the main window is about to close, carrying
    /// MainFormClosingEventArgs. It stays null while no handler is attached, so raising code has to
    /// check for null or use ?.Invoke.
    /// </summary>
    public event EventHandler<MainFormClosingEventArgs> MainFormClosing;
}
