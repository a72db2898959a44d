using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// The search box of the main window: it can open the advanced search, and asks for a search
/// folder to be made of its query (Ctrl+Enter).
/// </summary>
public class ControlMainSearchTextBox : ControlSearchTextBox
{
	private bool advancedSearchShown;

	/// <summary>Whether the advanced search is open.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool AdvancedSearchShown
	{
		get => advancedSearchShown;
		set
		{
			if (advancedSearchShown == value)
				return;
			advancedSearchShown = value;
			AdvancedSearchShownChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>Whether the list of suggestions is open below the box.</summary>
	[Browsable(false)]
	public bool SuggestionListShown { get; private set; }

	/// <summary>Raised when a search folder is to be made of the query.</summary>
	public event EventHandler<ControlSearchHeader.CreateFilteredFolderArgs>? CreateFilteredFolderNeeded;

	public event EventHandler? AdvancedSearchShownChanged;

	/// <summary>
	/// Places the list of suggestions below the box again (after the box moved).
	/// </summary>
	public void RefreshSuggestionPosition()
	{
		if (SuggestionListShown)
			Invalidate();
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Enter && e.Control && TextLength > 0)
		{
			e.Handled = e.SuppressKeyPress = true;
			AddToHistory();
			CreateFilteredFolderNeeded?.Invoke(this, new ControlSearchHeader.CreateFilteredFolderArgs(Text));
			return;
		}
		base.OnKeyDown(e);
	}

	private ContextMenuStrip? searchDropDown;

	/// <summary>Whether the history of searches drops down when the box gets the focus while empty.</summary>
	[DefaultValue(false)]
	public bool ShowHistoryOnFocus { get; set; }

	/// <summary>
	/// Raised to learn which view (folder) the search runs in; the handler sets the view provider
	/// of the arguments.
	/// </summary>
	public event EventHandler<MailClient.Storage.Application.ViewProviderEventArgs>? ViewProviderNeeded;

	/// <summary>The view the search runs in, as the owner tells through ViewProviderNeeded.</summary>
	protected MailClient.Storage.Application.IViewProvider? GetViewProvider()
	{
		var args = new MailClient.Storage.Application.ViewProviderEventArgs();
		ViewProviderNeeded?.Invoke(this, args);
		return args.ViewProvider;
	}

	/// <summary>
	/// Drops down the earlier searches below the box: those that contain the typed text, or all
	/// of them with <paramref name="showAllResults"/>. Picking one puts it into the box and runs it.
	/// </summary>
	public void ShowSearchDropDown(bool showAllResults)
	{
		string typed = Text.Trim();
		var entries = History.Where(h => showAllResults || typed.Length == 0 || h.IndexOf(typed, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
		CloseSearchDropDown();
		if (entries.Count == 0 || !IsHandleCreated || !Visible)
			return;

		searchDropDown = new ContextMenuStrip();
		foreach (string entry in entries)
		{
			var item = new ToolStripMenuItem(entry);
			item.Click += (sender, e) =>
			{
				Text = entry;
				ScrollToEnd(true);
				if (IsFiltered)
					OnFilterChanged(EventArgs.Empty);
				else
					IsFiltered = true;
			};
			searchDropDown.Items.Add(item);
		}
		searchDropDown.Closed += (sender, e) => SuggestionListShown = false;
		SuggestionListShown = true;
		searchDropDown.Show(this, new System.Drawing.Point(0, Height));
	}

	private void CloseSearchDropDown()
	{
		if (searchDropDown == null)
			return;
		searchDropDown.Close();
		searchDropDown.Dispose();
		searchDropDown = null;
		SuggestionListShown = false;
	}

	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		if (ShowHistoryOnFocus && TextLength == 0)
			ShowSearchDropDown(showAllResults: true);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			CloseSearchDropDown();
		base.Dispose(disposing);
	}
}
