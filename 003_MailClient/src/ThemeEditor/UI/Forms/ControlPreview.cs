/*
 * Maps colour-group paths to factories of visualizers and shows the one for the chosen group in a
 * ControlPreviewPanel. Preview tears down the previous visualizer and its controls, then walks up
 * from the group through its parents until a path has a factory. It lets the new visualizer fill
 * the panel and paints it with CurrentThemePreview. ApplyTheme repaints after a colour change, and
 * SetActiveThemeProperty passes the selected property on; both leave the visualizer alone until
 * Preview has found one.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.ThemeEditor.UI.Visualizers;
using MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

namespace MailClient.ThemeEditor.UI.Forms;

/// <summary>
/// Shows the controls that a group of theme colours applies to, painted with the edited theme:
/// each group has its visualizer; a group without one shows the visualizer of its nearest parent
/// group.
/// </summary>
public class ControlPreview : UserControl
{
	/// <summary>
	/// Keys compare case-insensitively, and each Preview calls the factory for a fresh instance.
	/// Several paths share a visualizer type with a different style. A parent path such as
	/// ColorGroupType.ElementaryButtons has its own entry, so its children without one fall back to
	/// it. The initializer uses the indexer, so a repeated key would replace the earlier entry
	/// instead of throwing.
	/// </summary>
	private static readonly Dictionary<string, Func<IThemeVisualizer>> visualizers = new Dictionary<string, Func<IThemeVisualizer>>(StringComparer.OrdinalIgnoreCase)
	{
		[ColorGroup.Global.FullPath] = () => new GlobalPropertiesVisualizer(),
		[ColorGroupType.ElementaryGeneral] = () => new FormGeneralVisualizer(),
		[ColorGroupType.ElementaryButtons] = () => new ButtonVisualizer(ButtonVisualizer.ButtonStyle.Normal),
		[ColorGroupType.ElementaryButtonsToolStrip] = () => new ToolStripButtonVisualizer(ButtonVisualizer.ButtonStyle.Normal),
		[ColorGroupType.ElementaryButtonsToolStripButtons] = () => new ToolStripButtonVisualizer(ButtonVisualizer.ButtonStyle.Normal),
		[ColorGroupType.ElementaryButtonsToolStripButtonsHighlight] = () => new ToolStripButtonVisualizer(ButtonVisualizer.ButtonStyle.Highlighted),
		[ColorGroupType.ElementaryButtonsToolStripButtonsUnderline] = () => new ToolStripButtonVisualizer(ButtonVisualizer.ButtonStyle.Underline),
		[ColorGroupType.ElementaryButtonsToolStripSeparator] = () => new ToolStripSeparatorVisualizer(),
		[ColorGroupType.ElementaryButtonsGeneralButtons] = () => new ButtonVisualizer(ButtonVisualizer.ButtonStyle.Normal),
		[ColorGroupType.ElementaryButtonsGeneralButtonsHighlight] = () => new ButtonVisualizer(ButtonVisualizer.ButtonStyle.Highlighted),
		[ColorGroupType.ElementaryDatagrid] = () => new DataGridVisualizer(DataGridVisualizer.DataGridStyle.General),
		[ColorGroupType.ElementaryProgressbar] = () => new ProgressBarVisualizer(),
		[ColorGroupType.ElementarySpinningWheel] = () => new SpinningWheelVisualizer(),
		[ColorGroupType.ElementaryScrollbar] = () => new ScrollbarVisualizer(),
		[ColorGroupType.ElementaryTabControl] = () => new TabControlVisualizer(),
		[ColorGroupType.ElementaryGroupbox] = () => new GroupboxVisualizer(),
		[ColorGroupType.ElementaryLabel] = () => new LabelVisualizer(),
		[ColorGroupType.ElementaryLink] = () => new LinkVisualizer(),
		[ColorGroupType.ElementaryTextbox] = () => new TextBoxVisualizer(TextBoxVisualizer.TextBoxType.Normal),
		[ColorGroupType.ElementaryTreeview] = () => new TreeViewVisualizer(TreeViewVisualizer.TreeViewStyle.General),
		[ColorGroupType.SpecialSidebar] = () => new SidebarVisualizer(SidebarVisualizer.SidebarBoxKind.Contact),
		[ColorGroupType.SpecialSidebarBox] = () => new SidebarVisualizer(SidebarVisualizer.SidebarBoxKind.Contact),
		[ColorGroupType.SpecialSidebarCalendar] = () => new SidebarVisualizer(SidebarVisualizer.SidebarBoxKind.Calendar),
		[ColorGroupType.SpecialSidebarDatagrid] = () => new DataGridVisualizer(DataGridVisualizer.DataGridStyle.Sidebar),
		[ColorGroupType.SpecialSidebarSelector] = () => new SidebarVisualizer(SidebarVisualizer.SidebarBoxKind.Agenda),
		[ColorGroupType.SpecialMessages] = () => new MessageVisualizer(),
		[ColorGroupType.SpecialCalendar] = () => new CalendarVisualizer(),
		[ColorGroupType.SpecialCalendarCalendar] = () => new CalendarVisualizer(),
		[ColorGroupType.SpecialCalendarTasks] = () => new CalendarTasksVisualizer(),
		[ColorGroupType.SpecialDateSelector] = () => new DateSelectorVisualizer(),
		[ColorGroupType.SpecialContacts] = () => new BusinessCardsVisualizer(),
		[ColorGroupType.SpecialContactsSelector] = () => new LetterSelectorVisualizer(),
		[ColorGroupType.SpecialContactsBusinessCards] = () => new BusinessCardsVisualizer(),
		[ColorGroupType.SpecialAttachments] = () => new AttachmentsVisualizer(),
		[ColorGroupType.SpecialAttachmentCards] = () => new AttachmentCardsVisualizer(),
		[ColorGroupType.SpecialCategories] = () => new CategoryVisualizer(),
		[ColorGroupType.SpecialWidgets] = () => new WidgetsVisualizer(),
		[ColorGroupType.SpecialCards] = () => new CardsVisualizer(),
		[ColorGroupType.SpecialInformationBar] = () => new InformationBarVisualizer(),
		[ColorGroupType.SpecialContextMenu] = () => new ContextMenuVisualizer(),
		[ColorGroupType.SpecialPopupAnimation] = () => new PopupAnimationVisualizer(),
		[ColorGroupType.SpecialSlider] = () => new SliderVisualizer(),
		[ColorGroupType.SpecialChat] = () => new ChatVisualizer(),
		[ColorGroupType.SpecialOptionSelector] = () => new OptionSelectorVisualizer(),
		[ColorGroupType.FormsGeneral] = () => new FormGeneralVisualizer(),
		[ColorGroupType.FormsMain] = () => new MainFormVisualizer(),
		[ColorGroupType.FormsMainDatagrid] = () => new DataGridVisualizer(DataGridVisualizer.DataGridStyle.MainForm),
		[ColorGroupType.FormsMainTreeview] = () => new TreeViewVisualizer(TreeViewVisualizer.TreeViewStyle.MainForm),
		[ColorGroupType.FormsMainInformationBar] = () => new MainFormInformationBarVisualizer(),
		[ColorGroupType.FormsMainSearch] = () => new SearchVisualizer(),
		[ColorGroupType.FormsMainMessageList] = () => new MessageListVisualizer(),
		[ColorGroupType.FormsMail] = () => new MailFormVisualizer(),
		[ColorGroupType.FormsSendMail] = () => new SendMailFormVisualizer(),
		[ColorGroupType.WizardHeader] = () => new WizardVisualizer(),
		[ColorGroupType.AccountWizard] = () => new AccountWizardVisualizer(AccountWizardVisualizer.WizardKind.Normal),
		[ColorGroupType.AccountWizardCards] = () => new AccountWizardVisualizer(AccountWizardVisualizer.WizardKind.Cards),
		[ColorGroupType.FormsMenuButton] = () => new MenuButtonVisualizer(),
		[ColorGroupType.FormsMenuCaptionButtons] = () => new CaptionButtonsVisualizer(),
		[ColorGroupType.FormsNotifications] = () => new NotificationVisualizer(),
		[ColorGroupType.FormsPopups] = () => new PopupVisualizer(),
	};

	/// <summary>
	/// Filled with the controls of each visualizer and emptied by Deactivate.
	/// </summary>
	private readonly ControlPreviewPanel contentPanel;
	/// <summary>
	/// The visualizer now shown; null before the first Preview, after a Preview that found no
	/// factory, and after Deactivate.
	/// </summary>
	private IThemeVisualizer? visualizer;

	public ControlPreview()
	{
		contentPanel = new ControlPreviewPanel { Dock = DockStyle.Fill, Name = nameof(contentPanel) };
		Controls.Add(contentPanel);
	}

	protected override void Dispose(bool disposing)
	{
		// Deactivate releases the visualizer and disposes the controls it put in the panel.
		if (disposing)
			Deactivate();
		base.Dispose(disposing);
	}

	/// <summary>
	/// The panel the previewed controls are shown in.
	/// </summary>
	[Browsable(false)]
	public ControlPreviewPanel ContentPanel => contentPanel;

	/// <summary>
	/// The edited theme the preview is painted with.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public SerializableColorTheme? CurrentThemePreview { get; set; }

	/// <summary>
	/// Shows the controls of the colour group (or of its nearest parent group that has a
	/// visualizer).
	/// </summary>
	public void Preview(ColorGroup? group)
	{
		// Runs first, so a group with no factory leaves the panel empty rather than showing the
		// previous preview.
		Deactivate();
		Func<IThemeVisualizer>? create = null;
		// Stops at the first path with a factory; TryGetValue leaves create null on a miss. For a
		// group below ColorGroupType.SpecialChat with no entry of its own, the loop misses on its
		// path, moves to the parent and gets the chat visualizer.
		for (ColorGroup? g = group; g != null && create == null; g = g.ParentGroup)
			visualizers.TryGetValue(g.FullPath, out create);
		if (create == null)
			return;

		// Layout is held while the visualizer adds its controls, and resumed in finally even if
		// Visualize or the theme throws.
		contentPanel.SuspendLayout();
		try
		{
			// A border left on by the former visualizer is cleared; the new one may turn it on in
			// Visualize.
			contentPanel.DrawBorder = false;
			visualizer = create();
			visualizer.Visualize(contentPanel);
			// The theme is applied after Visualize, once the controls exist.
			ApplyTheme();
		}
		finally
		{
			contentPanel.ResumeLayout(true);
		}
	}

	/// <summary>
	/// Shows which part of the preview the theme property colours.
	/// </summary>
	public void SetActiveThemeProperty(ThemeProperty property)
	{
		// Does nothing while no visualizer is shown.
		visualizer?.SetActiveThemeProperty(property);
	}

	/// <summary>
	/// Paints the preview with the current theme again (after a colour changed).
	/// </summary>
	public void ApplyTheme()
	{
		// Without a theme or a visualizer only the repaint happens; true also invalidates the
		// child controls.
		if (visualizer != null && CurrentThemePreview != null)
			visualizer.ApplyTheme(CurrentThemePreview);
		contentPanel.Invalidate(true);
	}

	private void Deactivate()
	{
		if (visualizer == null)
			return;
		visualizer.Deactivate();
		visualizer = null;
		// A copy is walked because removing controls changes the collection; each is disposed too,
		// since removal alone does not dispose it.
		foreach (Control control in contentPanel.Controls.Cast<Control>().ToList())
		{
			contentPanel.Controls.Remove(control);
			control.Dispose();
		}
	}
}
