/*
 * Adds an icons-only check box to the tool bar editor and keeps one pending choice per loader in a
 * dictionary. Each choice starts from the loader's saved setting, then the tool strip's forced
 * setting, then false. ShowLoaderOption keeps the check box on the choice of the loader being
 * edited; it runs when the form is built, when it is shown, and at layout once the current loader
 * differs. Choices reach the loaders only in Apply, before the base class applies, and resetting a
 * loader clears its choice.
 */
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Customizes tool bars like <see cref="FormEditToolStripItems"/>, with the choice of showing the
/// buttons of each tool bar without their text.
/// </summary>
public class FormEditToolStripItemsWithIconsOnly : FormEditToolStripItems
{
	private readonly CheckBox checkIconsOnly;
	private readonly Dictionary<ToolStripItemsLoader, bool> iconsOnly = new Dictionary<ToolStripItemsLoader, bool>();
	private ToolStripItemsLoader shownLoader;

	public FormEditToolStripItemsWithIconsOnly(ToolStripItemsLoader loader)
		: this(new[] { loader })
	{
	}

	public FormEditToolStripItemsWithIconsOnly(IEnumerable<ToolStripItemsLoader> loaders)
		: base(loaders)
	{
		foreach (var loader in Loaders)
			iconsOnly[loader] = loader.ShowIconsOnly ?? loader.ToolStrip?.ForcedIconsOnly ?? false;

		checkIconsOnly = new CheckBox { Text = "Show icons only", AutoSize = true };
		checkIconsOnly.CheckedChanged += (s, e) =>
		{
			// While no loader is current, shownLoader is null, so a click changes no stored
			// choice. When ShowLoaderOption sets Checked, shownLoader is already assigned, so the
			// handler writes back the same value.
			if (shownLoader != null)
				iconsOnly[shownLoader] = checkIconsOnly.Checked;
		};
		Options.Controls.Add(checkIconsOnly);
		ShowLoaderOption();
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		ShowLoaderOption();
	}

	protected override void OnLayout(LayoutEventArgs levent)
	{
		base.OnLayout(levent);
		// The tool bar being edited may have changed in the list of tool bars.
		if (checkIconsOnly != null && shownLoader != CurrentLoader)
			ShowLoaderOption();
	}

	protected override void Apply()
	{
		foreach (var pair in iconsOnly)
			pair.Key.ShowIconsOnly = pair.Value;
		base.Apply();
	}

	protected override void OnResetToDefaults(ToolStripItemsLoader loader)
	{
		base.OnResetToDefaults(loader);
		// Only this loader's pending choice is cleared; the check box follows only when that
		// loader is the one on show.
		iconsOnly[loader] = false;
		if (loader == shownLoader)
			checkIconsOnly.Checked = false;
	}

	private void ShowLoaderOption()
	{
		shownLoader = CurrentLoader;
		if (shownLoader != null && iconsOnly.TryGetValue(shownLoader, out bool value))
			checkIconsOnly.Checked = value;
	}
}
