using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.UI.Controls.Chat;

namespace MailClient.UI.Controls.Emoticons;

/// <summary>
/// The emoticon picker shown by the emoticon button: a tab bar (emoji, GIFs, stickers), a search
/// box, a bar of groups and the browser that shows the items of the active tab.
/// </summary>
public class ControlEmoticonTabs : UserControl
{
	private readonly ToolStrip tabStrip;
	private readonly System.Windows.Forms.TextBox searchBox;
	private readonly Panel groupsPanel;
	private readonly ControlWaiting waiting;
	private readonly List<EmoticonTab> tabs = new List<EmoticonTab>();
	private EmoticonTab? activeTab;

	public ControlEmoticonTabs()
	{
		Size = new Size(360, 320);
		Browser = new CefWebBrowserEx { Dock = DockStyle.Fill };
		groupsPanel = new Panel { Dock = DockStyle.Top, Height = 28, Visible = false };
		searchBox = new System.Windows.Forms.TextBox { Dock = DockStyle.Top };
		searchBox.TextChanged += (s, e) => activeTab?.SetSearch(searchBox.Text);
		tabStrip = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
		waiting = new ControlWaiting { Visible = false, Anchor = AnchorStyles.None };
		Controls.Add(waiting);
		Controls.Add(Browser);
		Controls.Add(groupsPanel);
		Controls.Add(searchBox);
		Controls.Add(tabStrip);
		waiting.BringToFront();

		AddTab("Emoji", new TabEmoji(this));
		AddTab("GIF", new TabGifs(this));
		AddTab("Stickers", new TabStickers(this));
	}

	/// <summary>
	/// The browser that shows the items of the active tab.
	/// </summary>
	[Browsable(false)]
	public CefWebBrowserEx Browser { get; }

	/// <summary>
	/// True while the search box is shown.
	/// </summary>
	public bool SearchVisible
	{
		get => searchBox.Visible;
		set => searchBox.Visible = value;
	}

	/// <summary>
	/// True while the bar of groups is shown.
	/// </summary>
	public bool GroupsVisible
	{
		get => groupsPanel.Visible;
		set => groupsPanel.Visible = value;
	}

	/// <summary>
	/// True while the waiting wheel is shown (a tab is loading).
	/// </summary>
	public bool ControlWaitingVisible
	{
		get => waiting.Visible;
		set
		{
			waiting.Location = new Point((Width - waiting.Width) / 2, (Height - waiting.Height) / 2);
			waiting.Visible = value;
		}
	}

	/// <summary>
	/// The custom emoji of the chat service (shown in the emoji tab when enabled).
	/// </summary>
	[Browsable(false)]
	public CustomEmojiList? CustomEmojis { get; set; }

	/// <summary>
	/// The newest emoji version the service shows; null for all.
	/// </summary>
	[Browsable(false)]
	public int? MaxEmojiVersion { get; set; }

	/// <summary>
	/// Raised when the user picked an item.
	/// </summary>
	public event EventHandler<ItemSelectedEventArgs>? ItemSelected;

	internal void OnItemSelected(ItemSelectedEventArgs e)
	{
		ItemSelected?.Invoke(this, e);
	}

	/// <summary>
	/// Shows the first tab (again).
	/// </summary>
	public void ShowFirstTab()
	{
		Activate(tabs[0]);
	}

	private void AddTab(string text, EmoticonTab tab)
	{
		tabs.Add(tab);
		var button = new ToolStripButton(text) { Tag = tab, CheckOnClick = false };
		button.Click += (s, e) => Activate(tab);
		tabStrip.Items.Add(button);
	}

	private void Activate(EmoticonTab tab)
	{
		if (activeTab == tab)
			return;
		activeTab?.Deactivate();
		activeTab = tab;
		foreach (ToolStripButton button in tabStrip.Items.OfType<ToolStripButton>())
			button.Checked = button.Tag == tab;
		searchBox.Text = string.Empty;
		tab.SetupView();
	}
}
