using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.UI.Controls.SettingsControls;
using MailClient.Widget;

namespace MailClient.UI.Forms;

/// <summary>
/// The preferences window: the list of settings pages on the left, the chosen page on the right,
/// and OK, Cancel and Apply. A page is made when it is first shown. OK and Apply check every page
/// that was shown and save it; listeners are told through
/// <see cref="UISettingsManager.SettingsChanged"/> (with this window as the sender, so they can
/// read the changes of the widget page).
/// </summary>
public class formSettings : Form
{
	private sealed class Page
	{
		public Page(string name, string title, Func<Control> create)
		{
			Name = name;
			Title = title;
			Create = create;
		}

		public string Name { get; }
		public string Title { get; }
		public Func<Control> Create { get; }
		public Control Control { get; set; }
		public override string ToString() => Title;
	}

	private readonly List<Page> pages;
	private readonly ListBox listPages;
	private readonly Panel panelPage;
	private readonly Button buttonApply;

	public formSettings()
		: this(null)
	{
	}

	/// <param name="initialPage">The page shown first (its name, as "Layout" or "Widgets"), or null for the first.</param>
	public formSettings(string initialPage)
	{
		Text = "Preferences";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(860, 600);
		MinimumSize = new Size(640, 420);

		pages = new List<Page>
		{
			new("Layout", "Layout", () => new ControlSettingsLayout()),
			new("Themes", "Appearance", () => new ControlSettingsThemes()),
			new("Language", "Language", () => new ControlSettingsLanguage()),
			new("Attachments", "Attachments", () => new ControlSettingsAttachments()),
			new("SigningAccounts", "Signing and encryption", () => new ControlSettingsSigningAccounts()),
			new("Widgets", "Widgets", () => new ControlSettingsWidgets()),
			new("AI", "Writing assistant", () => new ControlSettingsAI()),
			new("Storage", "Storage", () => new ControlSettingsStorage()),
			new("Backup", "Backup", () => new ControlSettingsBackup()),
			new("Profile", "Profile", () => new ControlSettingsProfile()),
			new("Logging", "Diagnostics", () => new ControlSettingsLogging()),
		};

		listPages = new ListBox { Dock = DockStyle.Left, Width = 200, IntegralHeight = false, BorderStyle = BorderStyle.None };
		listPages.Items.AddRange(pages.ToArray<object>());
		listPages.SelectedIndexChanged += (s, e) => ShowPage(listPages.SelectedItem as Page);
		panelPage = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12), AutoScroll = true };

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		buttonApply = new Button { Text = "Apply", AutoSize = true };
		buttonApply.Click += (s, e) => Save();
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", AutoSize = true };
		ok.Click += (s, e) =>
		{
			if (Save())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		};
		buttons.Controls.Add(buttonApply);
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);

		Controls.Add(panelPage);
		Controls.Add(listPages);
		Controls.Add(buttons);
		AcceptButton = ok;
		CancelButton = cancel;

		var first = pages.FirstOrDefault(p => string.Equals(p.Name, initialPage, StringComparison.OrdinalIgnoreCase)) ?? pages[0];
		listPages.SelectedItem = first;
	}

	/// <summary>Widgets added on the widget page.</summary>
	public List<WidgetPattern> AddedWidgets => WidgetPage?.AddedWidgets ?? new List<WidgetPattern>();

	/// <summary>Widgets removed on the widget page.</summary>
	public List<WidgetPattern> RemovedWidgets => WidgetPage?.RemovedWidgets ?? new List<WidgetPattern>();

	/// <summary>Widgets changed on the widget page.</summary>
	public List<WidgetPattern> ChangedWidgets => WidgetPage?.ChangedWidgets ?? new List<WidgetPattern>();

	private ControlSettingsWidgets WidgetPage => pages.Select(p => p.Control).OfType<ControlSettingsWidgets>().FirstOrDefault();

	private IEnumerable<ISettingsControl> LoadedPages => pages.Select(p => p.Control).OfType<ISettingsControl>();

	/// <summary>Marks the pages as reloading (while the program applies the saved settings) or not.</summary>
	public void SetReloading(bool reloading)
	{
		foreach (var page in LoadedPages)
			page.IsReloading = reloading;
	}

	private void ShowPage(Page page)
	{
		if (page == null)
			return;
		if (page.Control == null)
		{
			page.Control = page.Create();
			page.Control.Dock = DockStyle.Fill;
			(page.Control as ISettingsControl)?.LoadSettings();
		}
		panelPage.SuspendLayout();
		panelPage.Controls.Clear();
		panelPage.Controls.Add(page.Control);
		panelPage.ResumeLayout();
	}

	/// <summary>Checks and saves the pages shown; false (and the page with the problem shown) when one is not valid.</summary>
	private bool Save()
	{
		foreach (var page in pages.Where(p => p.Control is ISettingsControl))
		{
			if (!((ISettingsControl)page.Control).CheckSettings())
			{
				listPages.SelectedItem = page;
				return false;
			}
		}
		foreach (var page in LoadedPages)
			page.SaveSettings();
		UISettingsManager.OnSettingsChanged(this);
		return true;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			foreach (var page in pages)
			{
				if (page.Control != null && !panelPage.Controls.Contains(page.Control))
					page.Control.Dispose();
			}
		}
		base.Dispose(disposing);
	}
}
