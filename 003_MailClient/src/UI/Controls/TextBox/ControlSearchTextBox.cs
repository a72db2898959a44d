using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// The search box: Enter filters by the text typed (and puts it into the history), clearing the
/// text or the filter ends the filtering; with AutoSearch the filter follows the typing.
/// </summary>
public class ControlSearchTextBox : Common.UI.Controls.ControlTextBox.ControlTextBoxWithControl
{
	/// <summary>
	/// The filter was cleared.
	/// </summary>
	public class FilterClearEventArgs : EventArgs
	{
		public FilterClearEventArgs(bool byUser)
			: this(byUser ? ControlSearchTextBox.FilterClearReason.User : ControlSearchTextBox.FilterClearReason.Program)
		{
		}

		public FilterClearEventArgs(FilterClearReason reason)
		{
			FilterClearReason = reason;
			ByUser = reason == ControlSearchTextBox.FilterClearReason.User;
		}

		/// <summary>Whether the user cleared the text (rather than the program).</summary>
		public bool ByUser { get; }

		/// <summary>Why the filter was cleared.</summary>
		public FilterClearReason FilterClearReason { get; }
	}

	/// <summary>
	/// Why a filter was cleared: the user emptied the box, the program set the text, or the filter
	/// ran out (its time passed).
	/// </summary>
	public enum FilterClearReason
	{
		User,
		Program,
		Expired,
	}

	private readonly List<string> history = new List<string>();
	private bool isFiltered;
	private bool settingText;

	/// <summary>Filter while the user types, not only on Enter.</summary>
	[DefaultValue(false)]
	public bool AutoSearch { get; set; }

	/// <summary>Offer the history entries while typing.</summary>
	[DefaultValue(true)]
	public bool AllowSuggestions { get; set; } = true;

	[DefaultValue(true)]
	public bool AllowRoundedCorners { get; set; } = true;

	/// <summary>Select the first suggestion offered.</summary>
	[DefaultValue(true)]
	public bool AutoselectSuggestion { get; set; } = true;

	/// <summary>Show the context menu only for clicks inside the text area.</summary>
	[DefaultValue(false)]
	public bool DontShowContextMenuIfMouseOutOfPadding { get; set; }

	/// <summary>Keep the searched texts in the history.</summary>
	[DefaultValue(true)]
	public bool StoreHistory { get; set; } = true;

	/// <summary>How many texts the history keeps.</summary>
	[DefaultValue(10)]
	public int MaxEntries { get; set; } = 10;

	/// <summary>The hint shown while searching (what is searched).</summary>
	[DefaultValue("")]
	[Localizable(true)]
	public string SearchString { get; set; } = string.Empty;

	/// <summary>The kind of items searched.</summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ItemType SearchedItemType { get; set; } = ItemType.Unknown;

	/// <summary>The texts searched lately, newest first.</summary>
	[Browsable(false)]
	public IEnumerable<string> History => history;

	/// <summary>
	/// Whether the text filters now; setting it raises FilterChanged or FilterClear.
	/// </summary>
	[DefaultValue(false)]
	public bool IsFiltered
	{
		get => isFiltered;
		set
		{
			if (isFiltered == value)
				return;
			isFiltered = value;
			if (value)
			{
				OnFilterChanged(EventArgs.Empty);
			}
			else
			{
				if (TextLength > 0)
				{
					settingText = true;
					Text = string.Empty;
					settingText = false;
				}
				OnFilterClear(new FilterClearEventArgs(false));
			}
		}
	}

	/// <summary>Raised when the text to filter by was confirmed (or changed while filtering).</summary>
	public event EventHandler? FilterChanged;

	/// <summary>Raised when the filtering ended.</summary>
	public event EventHandler<FilterClearEventArgs>? FilterClear;

	protected virtual void OnFilterChanged(EventArgs e) => FilterChanged?.Invoke(this, e);

	protected virtual void OnFilterClear(FilterClearEventArgs e) => FilterClear?.Invoke(this, e);

	/// <summary>
	/// Puts the text first in the history.
	/// </summary>
	public void AddToHistory()
	{
		string text = Text.Trim();
		if (!StoreHistory || text.Length == 0)
			return;
		history.RemoveAll(h => string.Equals(h, text, StringComparison.CurrentCultureIgnoreCase));
		history.Insert(0, text);
		if (history.Count > MaxEntries)
			history.RemoveRange(MaxEntries, history.Count - MaxEntries);
	}

	/// <summary>
	/// Moves the caret to the end of the text (and scrolls it into view).
	/// </summary>
	public void ScrollToEnd(bool scrollToCaret)
	{
		SelectionStart = TextLength;
		SelectionLength = 0;
		if (scrollToCaret && IsHandleCreated)
			ScrollToCaret();
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		if (e.KeyCode == Keys.Enter && !e.Handled)
		{
			e.Handled = e.SuppressKeyPress = true;
			if (TextLength == 0)
			{
				IsFiltered = false;
				return;
			}
			AddToHistory();
			if (isFiltered)
				OnFilterChanged(EventArgs.Empty);
			else
				IsFiltered = true;
		}
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		if (settingText)
			return;
		if (TextLength == 0 && isFiltered)
		{
			isFiltered = false;
			OnFilterClear(new FilterClearEventArgs(true));
		}
		else if (AutoSearch && TextLength > 0)
		{
			if (isFiltered)
				OnFilterChanged(EventArgs.Empty);
			else
				IsFiltered = true;
		}
	}

	/// <summary>Enter goes to the box (and filters) rather than to the form's default button.</summary>
	[DefaultValue(false)]
	public bool AllowEnterKey { get; set; }

	/// <summary>Whether a question mark may be typed into the box.</summary>
	[DefaultValue(true)]
	public bool AllowQuestionMark { get; set; } = true;

	/// <summary>Escape ends the filtering and clears the text (rather than going to the form).</summary>
	[DefaultValue(false)]
	public bool ResetSearchOnEsc { get; set; }

	/// <summary>
	/// Filters by the text again (after what is filtered changed); an empty text ends the filtering.
	/// </summary>
	public void Filter()
	{
		if (TextLength == 0)
			IsFiltered = false;
		else if (isFiltered)
			OnFilterChanged(EventArgs.Empty);
		else
			IsFiltered = true;
	}

	protected override bool IsInputKey(Keys keyData)
	{
		if (AllowEnterKey && (keyData & Keys.KeyCode) == Keys.Enter && (keyData & Keys.Modifiers) == Keys.None)
			return true;
		return base.IsInputKey(keyData);
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		if (!AllowQuestionMark && e.KeyChar == '?')
			e.Handled = true;
		base.OnKeyPress(e);
	}

	protected override bool ProcessDialogKey(Keys keyData)
	{
		if (ResetSearchOnEsc && keyData == Keys.Escape && (isFiltered || TextLength > 0))
		{
			if (isFiltered)
				IsFiltered = false;
			else
				Text = string.Empty;
			return true;
		}
		return base.ProcessDialogKey(keyData);
	}
}
