/*
 * Fills the '@' mention drop-down of the chat composer with contacts and shows them in a
 * one-column grid. Before anything is typed, the suggestions come from the DefaultSuggestions
 * event, whose handlers fill the list synchronously. After typing, they come from
 * SuggestionProvider on a worker thread, queried first with the typed text and then with the
 * fallback text. Both paths cap the list at MaxEntries, and the grid's size comes from the widest
 * caption and the number of rows.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HtmlEditorControl;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Mail;
using MailClient.Common.UI.Controls.ControlHtmlEditor;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Query.TextConversion;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// The drop-down of the chat composer that offers contacts to mention after '@': the defaults the
/// chat gives (members of the channel first) and then the contacts matching the typed text.
/// </summary>
public class ChatAtMentionPopupWindowHelper : BaseSuggestionPopupWindowHelper<ContactWithAddress>
{
	/// <summary>
	/// Links the grid column to the CellNeedText handler that fills it.
	/// </summary>
	private const string CaptionColumnName = "Caption";

	public ChatAtMentionPopupWindowHelper(IContainer container)
		: base(HtmlEditorBrowser.SuggestionType.AtMention, container)
	{
	}

	/// <summary>Finds the contacts matching the typed text; none are offered while it is not set.</summary>
	public ChatContactSuggestionProvider? SuggestionProvider { get; set; }

	/// <summary>Asks the chat for the contacts offered before anything is typed.</summary>
	public event EventHandler<DefaultSuggestionsEventArgs>? DefaultSuggestions;

	protected override Task<IEnumerable<ContactWithAddress>> GetDefaultSuggestionsAsync(CancellationToken cancellationToken)
	{
		var args = new DefaultSuggestionsEventArgs();
		DefaultSuggestions?.Invoke(this, args);
		cancellationToken.ThrowIfCancellationRequested();
		// Cuts the handlers' list to MaxEntries, since handlers may add any number of contacts.
		return Task.FromResult<IEnumerable<ContactWithAddress>>(args.Suggestions.Take(MaxEntries).ToList());
	}

	protected override Task<IEnumerable<ContactWithAddress>> GetSuggestionsAsync(string text, string fallbackText, CancellationToken cancellationToken)
	{
		var provider = SuggestionProvider;
		// Without a provider the typed text yields an empty list.
		if (provider == null)
			return Task.FromResult(Enumerable.Empty<ContactWithAddress>());
		return Task.Run(() =>
		{
			var suggestions = new List<ContactWithAddress>(MaxEntries);
			// Blank queries are skipped; matches of the typed text come first, then matches of the
			// fallback text.
			foreach (var query in new[] { text, fallbackText }.Where(q => !string.IsNullOrWhiteSpace(q)))
			{
				foreach (var contact in provider.GetSuggestions(query))
				{
					cancellationToken.ThrowIfCancellationRequested();
					// The break leaves only the inner loop; once the cap is reached, the next
					// query stops at its first contact.
					if (suggestions.Count >= MaxEntries)
						break;
					// A contact found by both queries is added only once.
					if (suggestions.All(s => s.Contact != contact))
						suggestions.Add(new ContactWithAddress(contact, MailAddress.Create(contact.PrimaryEmailAddress)));
				}
			}
			return (IEnumerable<ContactWithAddress>)suggestions;
		}, cancellationToken);
	}

	protected override string GetSuggestionText(ContactWithAddress suggestion) => GetCaption(suggestion);

	/// <summary>
	/// Uses the address when there is no contact.
	/// </summary>
	private static string GetCaption(ContactWithAddress suggestion) => suggestion.Contact?.Caption ?? suggestion.Address.ToString();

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
		// With custom binding the cell stays empty until CellNeedText supplies the caption.
		grid.Columns.Add(new DataGridColumn(CaptionColumnName, string.Empty, 100)
		{
			UseCustomBinding = true,
			EditMode = EditModeType.None
		});
		grid.CellNeedText += (s, e) =>
		{
			if (e.Column?.Name == CaptionColumnName && e.BoundObject is ContactWithAddress suggestion)
				e.Value = GetCaption(suggestion);
		};
		return grid;
	}

	protected override Size UpdateDataGridSize(IList<ContactWithAddress> suggestions)
	{
		var scale = ScaleUtils.GetScaleFactor(Browser ?? (Control)this);
		int padding = ScaleUtils.Scale(scale, 12);
		// Width of the widest caption plus 12 scaled pixels; with no suggestions the width is 0.
		int width = suggestions.Select(s => TextRenderer.MeasureText(GetCaption(s), dataGrid.Font).Width + padding).DefaultIfEmpty(0).Max();
		// Height is row height times scale times count, plus one pixel, so 20 × 1.5 × 4 + 1 = 121.
		return GetSuggestionSize(new Size(width, (int)(dataGrid.CurrentRowHeightUnscaled * scale.Height * suggestions.Count + 1)));
	}

	public class DefaultSuggestionsEventArgs : EventArgs
	{
		public List<ContactWithAddress> Suggestions { get; } = new List<ContactWithAddress>();
	}
}
