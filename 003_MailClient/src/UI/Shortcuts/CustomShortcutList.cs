using System.Windows.Forms;

namespace MailClient.UI.Shortcuts;

/// <summary>
/// The default shortcuts that are not menu items (kept in no form's resources), by the full name
/// of the form they work in and their identifier, and the order in which the forms' groups are
/// listed in the shortcut settings. The user's own choices are stored in the settings and win
/// over these.
/// </summary>
public static class CustomShortcutList
{
	/// <summary>Form full name → shortcut identifier → default keys.</summary>
	public static readonly Dictionary<string, Dictionary<string, Keys>> CustomShortcuts = new()
	{
		[typeof(MailClient.UI.Forms.formMain).FullName] = new Dictionary<string, Keys>
		{
			// New items.
			["NewMail"] = Keys.Control | Keys.N,
			["NewEvent"] = Keys.Control | Keys.Shift | Keys.E,
			["NewEventAllDay"] = Keys.Control | Keys.Shift | Keys.D,
			["NewTask"] = Keys.Control | Keys.Shift | Keys.T,
			["NewContact"] = Keys.Control | Keys.Shift | Keys.C,
			["NewDistributionList"] = Keys.Control | Keys.Shift | Keys.L,
			["NewNote"] = Keys.Control | Keys.Shift | Keys.N,
			["NewItem"] = Keys.Control | Keys.Shift | Keys.I,
			["NewItemAdvanced"] = Keys.Control | Keys.Alt | Keys.N,

			// Views.
			["LayoutMail"] = Keys.Control | Keys.D1,
			["LayoutEvent"] = Keys.Control | Keys.D2,
			["LayoutTask"] = Keys.Control | Keys.D3,
			["LayoutContact"] = Keys.Control | Keys.D4,
			["LayoutChat"] = Keys.Control | Keys.D5,
			["LayoutNotes"] = Keys.Control | Keys.D6,
			["LayoutAttachments"] = Keys.Control | Keys.D7,
			["LayoutWidgets"] = Keys.Control | Keys.D8,

			// Side bar panels.
			["SidebarContactDetails"] = Keys.Control | Keys.Shift | Keys.D1,
			["SidebarAgenda"] = Keys.Control | Keys.Shift | Keys.D2,
			["SidebarCalendar"] = Keys.Control | Keys.Shift | Keys.D3,
			["SidebarInvitations"] = Keys.Control | Keys.Shift | Keys.D4,
			["SidebarChat"] = Keys.Control | Keys.Shift | Keys.D5,
			["SidebarLeftToggle"] = Keys.Control | Keys.Alt | Keys.Left,
			["SidebarRightToggle"] = Keys.Control | Keys.Alt | Keys.Right,

			// Other commands.
			["SearchHeader"] = Keys.Control | Keys.E,
			["QuickTexts"] = Keys.Control | Keys.Shift | Keys.Q,
			["SendReceiveAll"] = Keys.F9,
			["FollowUp"] = Keys.Control | Keys.Shift | Keys.G,
		},
	};

	/// <summary>Form full name → position of its group in the shortcut settings.</summary>
	public static readonly Dictionary<string, int> GroupOrder = new()
	{
		[typeof(MailClient.UI.Forms.formMain).FullName] = 0,
		[typeof(MailClient.UI.Forms.formMail).FullName] = 1,
		[typeof(MailClient.UI.Forms.formSendMail).FullName] = 2,
	};
}
