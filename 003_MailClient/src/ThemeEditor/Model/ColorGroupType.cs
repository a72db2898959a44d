/*
 * Defines every color group as a '/'-separated path string, and the indentation mirrors the
 * nesting. Each path below a top-level one is built by interpolating its parent's field and adding
 * one segment. ColorGroupTree reads these fields by reflection to build the tree, and
 * ThemeGroupMapping stores properties under the same strings, so each path here must equal the
 * FullPath of the node built from it.
 */
namespace MailClient.ThemeEditor.Model
{
	public static class ColorGroupType
	{
		/// <summary>
		/// Static field initializers run in declaration order, so a parent field must be declared
		/// above every field that interpolates it. A parent declared later would still be null,
		/// giving a path that starts with '/', which ColorGroupTree would split into an empty-named
		/// segment.
		/// </summary>
		public static readonly string ElementaryControls = "elementaryControls";
			public static readonly string ElementaryGeneral = $"{ElementaryControls}/general";
			public static readonly string ElementaryButtons = $"{ElementaryControls}/buttons";
				/// <summary>
				/// Tool strip colors nest one level deeper, e.g.
				/// "elementaryControls/buttons/toolstrip/buttons" for the first field below.
				/// </summary>
				public static readonly string ElementaryButtonsToolStrip = $"{ElementaryButtons}/toolstrip";
					public static readonly string ElementaryButtonsToolStripButtons = $"{ElementaryButtonsToolStrip}/buttons";
					public static readonly string ElementaryButtonsToolStripButtonsHighlight = $"{ElementaryButtonsToolStrip}/buttonshighlight";
					public static readonly string ElementaryButtonsToolStripButtonsUnderline = $"{ElementaryButtonsToolStrip}/buttonsunderline";
					public static readonly string ElementaryButtonsToolStripSeparator = $"{ElementaryButtonsToolStrip}/separator";
				/// <summary>
				/// Segment names repeat under different parents: this resolves to
				/// "elementaryControls/buttons/buttons", a node separate from the tool strip's
				/// "buttons" child.
				/// </summary>
				public static readonly string ElementaryButtonsGeneralButtons = $"{ElementaryButtons}/buttons";
				public static readonly string ElementaryButtonsGeneralButtonsHighlight = $"{ElementaryButtons}/buttonshighlight";
			/// <summary>
			/// The same "datagrid" segment also appears under forms/main, and each occurrence
			/// becomes its own node.
			/// </summary>
			public static readonly string ElementaryDatagrid = $"{ElementaryControls}/datagrid";
			public static readonly string ElementaryProgressbar = $"{ElementaryControls}/progressbar";
			public static readonly string ElementarySpinningWheel = $"{ElementaryControls}/spinningwheel";
			public static readonly string ElementaryScrollbar = $"{ElementaryControls}/scrollbar";
			public static readonly string ElementaryTabControl = $"{ElementaryControls}/tabcontrol";
			public static readonly string ElementaryGroupbox = $"{ElementaryControls}/groupbox";
			public static readonly string ElementaryLabel = $"{ElementaryControls}/label";
			public static readonly string ElementaryLink = $"{ElementaryControls}/link";
			public static readonly string ElementaryTextbox = $"{ElementaryControls}/textbox";
			public static readonly string ElementaryTreeview = $"{ElementaryControls}/treeview";
		public static readonly string SpecialControls = "specialControls";
			public static readonly string SpecialSidebar = $"{SpecialControls}/sidebar";
				public static readonly string SpecialSidebarBox = $"{SpecialSidebar}/sidebarbox";
				public static readonly string SpecialSidebarCalendar = $"{SpecialSidebar}/sidebarcalendar";
				public static readonly string SpecialSidebarDatagrid = $"{SpecialSidebar}/sidebardatagrid";
				public static readonly string SpecialSidebarSelector = $"{SpecialSidebar}/sidebarselector";
			public static readonly string SpecialMessages = $"{SpecialControls}/messages";
			public static readonly string SpecialCalendar = $"{SpecialControls}/calendar";
				/// <summary>
				/// Resolves to "specialControls/calendar/calendar"; the repeated segment is a child
				/// of the calendar node, not the node itself.
				/// </summary>
				public static readonly string SpecialCalendarCalendar = $"{SpecialCalendar}/calendar";
				public static readonly string SpecialCalendarTasks = $"{SpecialCalendar}/tasks";
			public static readonly string SpecialDateSelector = $"{SpecialControls}/dateselector";
			public static readonly string SpecialContacts = $"{SpecialControls}/contacts";
				public static readonly string SpecialContactsSelector = $"{SpecialContacts}/contactselector";
				public static readonly string SpecialContactsBusinessCards = $"{SpecialContacts}/businesscards";
			public static readonly string SpecialAttachments = $"{SpecialControls}/attachments";
			public static readonly string SpecialAttachmentCards = $"{SpecialControls}/attachmentcards";
			public static readonly string SpecialCategories = $"{SpecialControls}/categories";
			public static readonly string SpecialWidgets = $"{SpecialControls}/widgets";
			public static readonly string SpecialCards = $"{SpecialControls}/cards";
			public static readonly string SpecialInformationBar = $"{SpecialControls}/informationbar";
			/// <summary>
			/// Segment matching and dictionary keys compare strings exactly, so the capital M in
			/// "contextMenu" is part of the path.
			/// </summary>
			public static readonly string SpecialContextMenu = $"{SpecialControls}/contextMenu";
			public static readonly string SpecialPopupAnimation = $"{SpecialControls}/popupanimation";
			public static readonly string SpecialSlider = $"{SpecialControls}/slider";
			public static readonly string SpecialChat = $"{SpecialControls}/chat";
			public static readonly string SpecialOptionSelector = $"{SpecialControls}/optionselector";
		public static readonly string Forms = "forms";
			/// <summary>
			/// ThemeGroupMapping files properties whose Group attribute is Form here.
			/// </summary>
			public static readonly string FormsGeneral = $"{Forms}/general";
			public static readonly string FormsMain = $"{Forms}/main";
				public static readonly string FormsMainDatagrid = $"{FormsMain}/datagrid";
				public static readonly string FormsMainTreeview = $"{FormsMain}/treeview";
				public static readonly string FormsMainInformationBar = $"{FormsMain}/informationbar";
				public static readonly string FormsMainSearch = $"{FormsMain}/search";
				public static readonly string FormsMainMessageList = $"{FormsMain}/messagelist";
			public static readonly string FormsMail = $"{Forms}/mail";
			public static readonly string FormsSendMail = $"{Forms}/sendmail";
			public static readonly string WizardHeader = $"{Forms}/wizardheader";
			public static readonly string AccountWizard = $"{Forms}/accountwizard";
				/// <summary>
				/// Extends AccountWizard, so "forms/accountwizard/accountwizardcards" sits under
				/// that node in the tree.
				/// </summary>
				public static readonly string AccountWizardCards = $"{AccountWizard}/accountwizardcards";
			public static readonly string FormsMenuButton = $"{Forms}/menubuttons";
			public static readonly string FormsMenuCaptionButtons = $"{Forms}/captionbuttons";
			public static readonly string FormsNotifications = $"{Forms}/notifications";
			/// <summary>
			/// The field name is plural but the segment is "popup"; only the string value reaches
			/// the tree and the mapping keys.
			/// </summary>
			public static readonly string FormsPopups = $"{Forms}/popup";
	}
}
