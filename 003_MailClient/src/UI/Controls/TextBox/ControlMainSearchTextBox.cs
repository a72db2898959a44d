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
}
