/*
 * Shows a popup that suggests emoji while the user types a colon-style emoji code in the HTML
 * editor, with each row showing an image and a caption. Typed text, plus an optional fallback
 * text, goes to the abstract SuggestionProvider, which supplies up to ten matches. When the items
 * do not implement IComparable, they are ordered by GetEmojiPriority and then by GetEmojiCaption.
 * Default suggestions come from handlers of the DefaultSuggestions event. Subclasses supply the
 * provider and the image, caption and priority of each emoji. The grid built here fetches its
 * caption text and avatar drawing back through those same hooks, and its popup size is computed
 * from the widest caption.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;

namespace MailClient.Common.UI.Controls.ControlHtmlEditor
{
    internal abstract class BaseColonEmojiPopupWindowHelper<TEmoji> : BaseSuggestionPopupWindowHelper<TEmoji>
    {
        /// <summary>
        /// Column name shared by the grid setup and the CellNeedText handler, so caption text is
        /// supplied only for this column.
        /// </summary>
        public const string CaptionColumnName = "Caption";
        /// <summary>
        /// Unscaled upper bound, in pixels, for the emoji image; the browser's scale factor is
        /// applied when drawing.
        /// </summary>
        public const int AvatarSize = 24;

        public BaseColonEmojiPopupWindowHelper(IContainer container)
            : base(HtmlEditorControl.HtmlEditorBrowser.SuggestionType.ColonEmoji, container)
        {

        }

        public abstract MailClient.Emoji.IEmojiSuggestionProvider<TEmoji> SuggestionProvider { get; }
        public abstract bool AtLeastTwoCharacters { get; set; }
        public event EventHandler<DefaultSuggestionsEventArgs> DefaultSuggestions;

        /// <summary>
        /// Collects up to ten defaults from event handlers, then trims them to that count; the
        /// variable name aside, the value passed on is the handler list.
        /// </summary>
        protected override async Task<IEnumerable<TEmoji>> GetDefaultSuggestionsAsync(CancellationToken cancellationToken)
        {
            var enableOfflineEmojiSuggestions = await GetDefaultSuggestionsFromEventAsync(cancellationToken).ConfigureAwait(false);
            return GetDefaultSuggestions(enableOfflineEmojiSuggestions, cancellationToken);
        }

        private async Task<IEnumerable<TEmoji>> GetDefaultSuggestionsFromEventAsync(CancellationToken cancellationToken)
        {
            // With no subscribers the event is skipped entirely and an empty sequence stands in
            // for the defaults.
            if (DefaultSuggestions == null)
                return Array.Empty<TEmoji>();

            // The lambda runs through SafeInvokeAsync and returns null when cancellation arrived
            // first, so no event args are built for a request that is no longer wanted.
            var suggestions = await this.SafeInvokeAsync(() =>
            {
                if (cancellationToken.IsCancellationRequested)
                    return null;

                var args = new DefaultSuggestionsEventArgs();
                DefaultSuggestions?.Invoke(this, args);

                return args.Suggestions;
            }).ConfigureAwait(false);
            // Cancellation is checked again after the await, so a request cancelled while the
            // handlers ran throws instead of returning stale suggestions.
            cancellationToken.ThrowIfCancellationRequested();
            
            // A null result from the cancelled path, once past the throw check, becomes an empty
            // sequence so callers never see null.
            return (IEnumerable<TEmoji>)suggestions ?? Array.Empty<TEmoji>();
        }

        IEnumerable<TEmoji> GetDefaultSuggestions(IEnumerable<TEmoji> defaultSuggestions, CancellationToken cancellationToken)
        {
            // The list starts empty with MaxEntries capacity, so the branch below takes the first
            // ten defaults; for example, 14 handler entries give 10 and 3 give 3.
            var enableSuggestions = new List<TEmoji>(MaxEntries);

            if (enableSuggestions.Count < 10)
                enableSuggestions.AddRange(defaultSuggestions.Take(10 - enableSuggestions.Count));

            cancellationToken.ThrowIfCancellationRequested();

            return enableSuggestions;
        }

        /// <summary>
        /// Runs synchronously and wraps the list in a completed task, checking the token between
        /// provider calls so a cancelled request throws rather than returning.
        /// </summary>
        protected override Task<IEnumerable<TEmoji>> GetSuggestionsAsync(string text, string fallbackText, CancellationToken cancellationToken)
        {
            // The primary query asks for ten matches in the current input language's culture, and
            // Take(10) still caps the result if the provider returns more.
            var suggestions = SuggestionProvider
                .GetSuggestions(text, 10, InputLanguage.CurrentInputLanguage.Culture)
                .Take(10)
                .ToList();
            // The fallback text only tops up a short list: if the typed text gave 7 matches, the
            // fallback is asked for 3 more, and it is not queried at all when the list is full or
            // the fallback is blank.
            if (suggestions.Count < 10 && !string.IsNullOrWhiteSpace(fallbackText))
            {
                cancellationToken.ThrowIfCancellationRequested();
                suggestions.AddRange(SuggestionProvider
                    .GetSuggestions(fallbackText, 10 - suggestions.Count, InputLanguage.CurrentInputLanguage.Culture)
                    .Take(10 - suggestions.Count));
            }

            cancellationToken.ThrowIfCancellationRequested();

            // Custom ordering applies only when the first item is not IComparable of TEmoji;
            // otherwise the provider's order is kept as is.
            if (suggestions.Count > 0 && suggestions[0] is not IComparable<TEmoji>)
                suggestions.Sort((a, b) =>
                {
                    var priorityA = GetEmojiPriority(a);
                    var priorityB = GetEmojiPriority(b);

                    // Sort by priority from high to low
                    var result = -priorityA.CompareTo(priorityB);
                    if (result != 0)
                        return result;

                    // Sort same priority by caption
                    var codePointA = GetEmojiCaption(a).Replace('-', '_');
                    var codePointB = GetEmojiCaption(b).Replace('-', '_');

                    return StringComparer.CurrentCulture.Compare(codePointA, codePointB);
                });

            return Task.FromResult((IEnumerable<TEmoji>)suggestions);
        }

        /// <summary>
        /// Builds a borderless, headerless grid with a fixed 28-pixel avatar column and a caption
        /// column whose text comes from CellNeedText rather than data binding.
        /// </summary>
        protected override ControlDataGrid.ControlDataGrid GetSuggestionsDataGrid()
        {
            var controlDataGrid = new ControlDataGrid.ControlDataGrid
            {
                AutoScaleMode = AutoScaleMode.None,
                AllowRoundedCorners = false,
                HoverSelection = true,
                FakeFocused = true,
                BorderStyle = BorderStyle.None,
                ShowColumnHeader = false,
                EditableMode = ControlDataGrid.ControlDataGrid.EditableModeType.None,
                FullRowSelect = true,
                ShowFocusRectangle = false,
                UseOddItemBackColor = false,
                GridStyle = ControlDataGrid.ControlDataGrid.GridStyleFormat.None,
                AutomaticallyResizeColumnsToFit = true,
            };

            controlDataGrid.Columns.Add(new DataGridColumn("Avatar", string.Empty, 28)
            {
                DisplayMode = DataGridColumn.DisplayModeType.Fixed,
                UseFixedWidth = true,
                AllowSelection = false
            });
            controlDataGrid.Columns.Add(new DataGridColumn(CaptionColumnName, string.Empty, 100)
            {
                UseCustomBinding = true,
                EditMode = EditModeType.None
            });

            controlDataGrid.DrawCell += DataGrid_DrawCell;
            controlDataGrid.CellNeedText += DataGrid_CellNeedText;
            return controlDataGrid;
        }

        private void DataGrid_CellNeedText(object sender, DataGridCellNeedValueEventArgs e)
        {
            if (e.Column?.Name == CaptionColumnName)
            {
                // The bound row object is the emoji itself, so it is cast back to TEmoji through
                // object to reach the caption hook.
                var emoji = (TEmoji)(object)e.BoundObject;
                e.Value = GetEmojiCaption(emoji);
            }
        }

        private void DataGrid_DrawCell(object sender, DrawDataGridCellEventArgs e)
        {
            // Only the avatar column is drawn here; other cells fall through to the grid's default
            // painting.
            if (e.Column.Name == "Avatar")
            {
                var emoji = (TEmoji)((object)e.BoundObject).EnsureNotNull();

                var scaleFactor = ScaleUtils.GetScaleFactor(Browser);
                // The image is capped both by the scaled 24-pixel size and by twice the cell
                // height; for a 16-pixel cell the cap from height is 32.
                int avatarSize = Math.Min(e.Bounds.Height * 2, ScaleUtils.Scale(scaleFactor, AvatarSize));
                var size = CommonUIUtils.GetSuitableImageSize(e.Graphics, new Size(avatarSize, avatarSize));

                Image img = GetEmojiImage(emoji, size);
                if (img != null)
                {
                    // The image is centred horizontally in the cell with a 2-pixel nudge to the
                    // right, and vertically within the whole row.
                    Rectangle pb = new Rectangle(e.ClientBounds.X + (e.ClientBounds.Width - avatarSize) / 2 + 2,
                        e.RowBounds.Y + (e.RowBounds.Height - avatarSize) / 2,
                        avatarSize,
                        avatarSize);

                    // The background is repainted only when an image exists, but Handled is set
                    // either way, so a missing image leaves the cell undrawn by the grid.
                    e.Graphics.FillRectangle(e.BackBrush, e.ClientBounds);
                    e.Graphics.DrawImage(img, pb);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Subclass hooks: the image drawn in the avatar cell, the caption used for cell text,
        /// sorting and width, and the priority used for sorting.
        /// </summary>
        protected abstract Image GetEmojiImage(TEmoji emoji, Size size);

        protected abstract string GetEmojiCaption(TEmoji emoji);

        protected abstract int GetEmojiPriority(TEmoji emoji);

        /// <summary>
        /// Width is the widest caption as measured with the grid font plus 12 scaled pixels of
        /// padding; height is row height times vertical scale times row count, plus one before
        /// truncation, so 5 rows of 20 at scale 1.0 give 101.
        /// </summary>
        protected override Size UpdateDataGridSize(IList<TEmoji> suggestions)
        {
            var scaleFactor = ScaleUtils.GetScaleFactor(Browser);
            int dataGridWidth = 0;
            int paddingWidth = ScaleUtils.Scale(scaleFactor, 12);
            foreach (var suggestion in suggestions)
            {
                dataGridWidth = Math.Max(dataGridWidth, TextRenderer.MeasureText(GetEmojiCaption(suggestion), dataGrid.Font).Width + paddingWidth);
            }

            return GetSuggestionSize(new Size(dataGridWidth, (int)(dataGrid.CurrentRowHeightUnscaled * scaleFactor.Height * suggestions.Count + 1)));
        }

        /// <summary>
        /// Event handlers add their suggestions to this list, and its contents become the default
        /// suggestions in their added order.
        /// </summary>
        public class DefaultSuggestionsEventArgs : EventArgs
        {
            public List<TEmoji> Suggestions { get; } = new List<TEmoji>();
        }
    }
}
