/*
 * Fills the '#' channel drop-down of the chat composer and shows each channel with a leading '#'
 * in a one-column grid. Defaults come synchronously from the DefaultSuggestions event and are
 * sorted by Priority before being cut to MaxEntries. Typed suggestions come from
 * SuggestionProvider on a worker thread, queried with the typed text and then the fallback text.
 * Matches of the first query get a higher Priority than matches of the second. The grid's size
 * comes from the widest '#'-prefixed caption and the number of rows.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HtmlEditorControl;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlHtmlEditor;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The drop-down of the chat composer that offers channels after '#': the defaults the chat gives
/// and then the channels matching the typed text, higher priority first.
/// </summary>
public class ChatHashChannelPopupWindowHelper : BaseSuggestionPopupWindowHelper<ChatHashChannelPopupWindowHelper.ChannelSuggestion>
{
	private const string CaptionColumnName = "Caption";

	public ChatHashChannelPopupWindowHelper(IContainer container)
		: base(HtmlEditorBrowser.SuggestionType.HashChannel, container)
	{
	}

	/// <summary>Finds the channels matching the typed text; none are offered while it is not set.</summary>
	public ChatContactSuggestionProvider? SuggestionProvider { get; set; }

	/// <summary>Asks the chat for the channels offered before anything is typed.</summary>
	public event EventHandler<DefaultSuggestionsEventArgs>? DefaultSuggestions;

	protected override Task<IEnumerable<ChannelSuggestion>> GetDefaultSuggestionsAsync(CancellationToken cancellationToken)
	{
		var args = new DefaultSuggestionsEventArgs();
		DefaultSuggestions?.Invoke(this, args);
		cancellationToken.ThrowIfCancellationRequested();
		// Sorting before the cut keeps the highest-priority channels; channels with equal priority
		// keep the order the handlers gave.
		return Task.FromResult<IEnumerable<ChannelSuggestion>>(args.Suggestions.OrderByDescending(s => s.Priority).Take(MaxEntries).ToList());
	}

	protected override Task<IEnumerable<ChannelSuggestion>> GetSuggestionsAsync(string text, string fallbackText, CancellationToken cancellationToken)
	{
		var provider = SuggestionProvider;
		if (provider == null)
			return Task.FromResult(Enumerable.Empty<ChannelSuggestion>());
		return Task.Run(() =>
		{
			var suggestions = new List<ChannelSuggestion>(MaxEntries);
			// Matches of the typed text come before those of the fallback text.
			int priority = 1;
			// Priority drops by one for each non-blank query, so typed text gets 1 and fallback
			// text gets 0; when the typed text is blank, the fallback matches get 1.
			foreach (var query in new[] { text, fallbackText }.Where(q => !string.IsNullOrWhiteSpace(q)))
			{
				foreach (var channel in provider.GetSuggestions(query))
				{
					cancellationToken.ThrowIfCancellationRequested();
					// At the cap the inner loop ends, but priority still drops before the next
					// query.
					if (suggestions.Count >= MaxEntries)
						break;
					// A channel found by both queries keeps the priority of the query that found
					// it first.
					if (suggestions.All(s => s.Channel != channel))
						suggestions.Add(new ChannelSuggestion(channel, channel.Caption) { Priority = priority });
				}
				priority--;
			}
			// The sort is stable, so within one priority the channels keep the provider's order.
			return (IEnumerable<ChannelSuggestion>)suggestions.OrderByDescending(s => s.Priority).ToList();
		}, cancellationToken);
	}

	/// <summary>
	/// The inserted text is the bare caption; the '#' appears only in the grid and in the width
	/// measurement.
	/// </summary>
	protected override string GetSuggestionText(ChannelSuggestion suggestion) => suggestion.Caption;

	protected override ControlDataGrid GetSuggestionsDataGrid()
	{
		var grid = new ControlDataGrid
		{
			AutoScaleMode = AutoScaleMode.None,
			AllowRoundedCorners = false,
			HoverSelection = true,
			FakeFocused = true,
			BorderStyle = BorderStyle.None,
			ShowColumnHeader = false,
			EditableMode = ControlDataGrid.EditableModeType.None,
			FullRowSelect = true,
			ShowFocusRectangle = false,
			UseOddItemBackColor = false,
			GridStyle = ControlDataGrid.GridStyleFormat.None,
			AutomaticallyResizeColumnsToFit = true,
		};
		grid.Columns.Add(new DataGridColumn(CaptionColumnName, string.Empty, 100)
		{
			UseCustomBinding = true,
			EditMode = EditModeType.None
		});
		grid.CellNeedText += (s, e) =>
		{
			if (e.Column?.Name == CaptionColumnName && e.BoundObject is ChannelSuggestion suggestion)
				e.Value = "#" + suggestion.Caption;
		};
		return grid;
	}

	protected override Size UpdateDataGridSize(IList<ChannelSuggestion> suggestions)
	{
		var scale = ScaleUtils.GetScaleFactor(Browser ?? (Control)this);
		int padding = ScaleUtils.Scale(scale, 12);
		// Measures with the '#' so the width fits the text that CellNeedText shows.
		int width = suggestions.Select(s => TextRenderer.MeasureText("#" + s.Caption, dataGrid.Font).Width + padding).DefaultIfEmpty(0).Max();
		// Uses the same height rule as the mention list: rows times scaled row height, plus one
		// pixel.
		return GetSuggestionSize(new Size(width, (int)(dataGrid.CurrentRowHeightUnscaled * scale.Height * suggestions.Count + 1)));
	}

	/// <summary>A channel offered, with the name shown and inserted.</summary>
	public class ChannelSuggestion
	{
		public ChannelSuggestion(ContactItem channel, string caption)
		{
			Channel = channel;
			// A null caption becomes an empty string, so display and measuring never see null.
			Caption = caption ?? string.Empty;
		}

		public ContactItem Channel { get; }

		public string Caption { get; }

		/// <summary>Higher first in the list.</summary>
		public int Priority { get; set; }
	}

	public class DefaultSuggestionsEventArgs : EventArgs
	{
		public List<ChannelSuggestion> Suggestions { get; } = new List<ChannelSuggestion>();
	}
}
