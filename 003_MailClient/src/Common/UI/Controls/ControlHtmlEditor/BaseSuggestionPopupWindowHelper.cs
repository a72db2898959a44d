using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HtmlEditorControl;

namespace MailClient.Common.UI.Controls.ControlHtmlEditor;

/// <summary>
/// The drop-down under the caret of an HTML editor that offers suggestions (mentions, channels,
/// emoji) while the user types after the trigger character. It follows the editor's suggestion
/// events for its own kind: defaults when the suggestion starts, matches of the typed text as it
/// changes, closed when the editor cancels. A clicked suggestion is put into the text.
/// </summary>
public abstract class BaseSuggestionPopupWindowHelper<T> : PopupWindowHelper
{
	/// <summary>The most suggestions a list shows.</summary>
	protected const int MaxEntries = 10;

	private readonly HtmlEditorBrowser.SuggestionType suggestionType;
	private HtmlEditorBrowser? browser;
	private CancellationTokenSource? pending;

	/// <summary>The list the suggestions are shown in; made on first use.</summary>
	protected ControlDataGrid.ControlDataGrid dataGrid = null!;

	protected BaseSuggestionPopupWindowHelper(HtmlEditorBrowser.SuggestionType suggestionType, IContainer container)
		: base(container)
	{
		this.suggestionType = suggestionType;
		AutoClose = false;
	}

	/// <summary>
	/// The editor whose suggestions the drop-down shows.
	/// </summary>
	public HtmlEditorBrowser? Browser
	{
		get => browser;
		set
		{
			if (browser == value)
				return;
			if (browser != null)
			{
				browser.StartSuggestion -= Browser_StartSuggestion;
				browser.UpdateSuggestion -= Browser_UpdateSuggestion;
				browser.CancelSuggestion -= Browser_CancelSuggestion;
			}
			browser = value;
			if (browser != null)
			{
				browser.StartSuggestion += Browser_StartSuggestion;
				browser.UpdateSuggestion += Browser_UpdateSuggestion;
				browser.CancelSuggestion += Browser_CancelSuggestion;
			}
		}
	}

	/// <summary>The suggestions offered before anything is typed after the trigger character.</summary>
	protected abstract Task<IEnumerable<T>> GetDefaultSuggestionsAsync(CancellationToken cancellationToken);

	/// <summary>
	/// The suggestions for the typed text; <paramref name="fallbackText"/> is looked up for the
	/// places left over.
	/// </summary>
	protected abstract Task<IEnumerable<T>> GetSuggestionsAsync(string text, string fallbackText, CancellationToken cancellationToken);

	/// <summary>Makes the list the suggestions are shown in, with its columns.</summary>
	protected abstract ControlDataGrid.ControlDataGrid GetSuggestionsDataGrid();

	/// <summary>The size the list needs for the suggestions.</summary>
	protected abstract Size UpdateDataGridSize(IList<T> suggestions);

	/// <summary>The text a chosen suggestion puts into the editor, after the trigger character.</summary>
	protected virtual string GetSuggestionText(T suggestion) => suggestion?.ToString() ?? string.Empty;

	/// <summary>
	/// The size the list needs kept within the drop-down's bounds: at least 120 and at most 400
	/// logical pixels wide, at most 320 high.
	/// </summary>
	protected Size GetSuggestionSize(Size size)
	{
		SizeF scale = ScaleUtils.GetScaleFactor(browser ?? (Control)this);
		int minWidth = ScaleUtils.Scale(scale, 120);
		int maxWidth = ScaleUtils.Scale(scale, 400);
		int maxHeight = ScaleUtils.Scale(scale, 320);
		return new Size(Math.Min(Math.Max(size.Width, minWidth), maxWidth), Math.Min(size.Height, maxHeight));
	}

	private void Browser_StartSuggestion(object? sender, HtmlEditorBrowser.StartSuggestionEventArgs e)
	{
		if (e.Type != suggestionType)
			return;
		Query(ct => GetDefaultSuggestionsAsync(ct), e.Bottom);
	}

	private void Browser_UpdateSuggestion(object? sender, HtmlEditorBrowser.UpdateSuggestionEventArgs e)
	{
		if (e.Type != suggestionType)
			return;
		string text = e.Value ?? string.Empty;
		Query(ct => text.Length == 0 ? GetDefaultSuggestionsAsync(ct) : GetSuggestionsAsync(text, string.Empty, ct), e.Bottom);
	}

	private void Browser_CancelSuggestion(object? sender, EventArgs e)
	{
		pending?.Cancel();
		Close();
	}

	/// <summary>
	/// Runs the query (a newer one cancels an older one still running) and shows its result at
	/// the point of the editor.
	/// </summary>
	private async void Query(Func<CancellationToken, Task<IEnumerable<T>>> query, Point location)
	{
		pending?.Cancel();
		var cancellation = new CancellationTokenSource();
		pending = cancellation;
		try
		{
			IList<T> suggestions = (await query(cancellation.Token)).Take(MaxEntries).ToList();
			if (cancellation.IsCancellationRequested || IsDisposed)
				return;
			ShowSuggestions(suggestions, location);
		}
		catch (OperationCanceledException)
		{
		}
	}

	private void ShowSuggestions(IList<T> suggestions, Point location)
	{
		if (browser == null || suggestions.Count == 0)
		{
			Close();
			return;
		}
		if (dataGrid == null)
		{
			dataGrid = GetSuggestionsDataGrid();
			dataGrid.CellClicked += DataGrid_CellClicked;
		}
		dataGrid.SetDataSource(suggestions.ToList(), suggestions[0]);
		dataGrid.Size = UpdateDataGridSize(suggestions);
		AssignControl(dataGrid);
		Show(browser, location);
	}

	private void DataGrid_CellClicked(object? sender, ControlDataGrid.DataGridCellClickedEventArgs e)
	{
		if (e.BoundObject is T suggestion && browser != null)
		{
			browser.SetTextWithSuggestions(suggestionType, GetSuggestionText(suggestion));
			Close();
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			Browser = null;
			pending?.Cancel();
		}
		base.Dispose(disposing);
	}
}
