/*
 * A text box with a pop-up grid of suggestions. A typing pause (550 ms timer) or Ctrl+Space calls
 * tryShowSuggestions, which raises SuggestionNeeded with the current text. Handlers or subclasses
 * answer through SetSuggestions, which builds the grid on first use, binds the items, sizes it and
 * shows it below the box, or above when there is more room there. Enter, Tab or a click runs
 * chooseSuggestion, which calls the ChooseSuggestion hook, raises SuggestionChosen and closes the
 * pop-up. Closing the pop-up stops the timer. A native hook on the grid sends IME messages back to
 * the text box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Themes;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Themes;
using WinApi;

namespace MailClient.UI.Controls.TextBox;

public partial class ControlSuggestionTextBox<T> : Common.UI.Controls.ControlTextBox.ControlTextBoxWithControl where T : Suggestion
{
    protected ControlDataGrid dataGrid;
    /// <summary>
    /// Set on each text change outside IME composition to whether the pop-up was open at that
    /// moment.
    /// </summary>
    protected bool changedTextWhileSuggestionsVisible;
    /// <summary>
    /// True while chooseSuggestion runs, so text set by ChooseSuggestion does not restart the
    /// timer.
    /// </summary>
    protected bool choosingSuggestion;
    protected int maxSuggestionWidth;
    protected int minSuggestionWidth;
    protected bool allowSuggestionWidthExceed;
    private int datagridPadding;
    protected const int MARGIN = 2;
    private const int defaultIconSize = 12;
    /// <summary>
    /// Starts at defaultIconSize and is rescaled in ScaleControl; ComputePreferredSuggestionWidth
    /// adds iconSize + 2 per messenger.
    /// </summary>
    private int iconSize = 12;
    /// <summary>
    /// When true, a selection change outside a text operation cancels a pending suggestion request.
    /// </summary>
    protected bool stopSuggestionOnSelection = true;
    /// <summary>
    /// Native hook on the grid's window handle, made in CreateDataGrid and released in Dispose.
    /// </summary>
    private SubclassedDataGrid subclassedDataGrid;

    /// <summary>
    /// WM_KEYDOWN builds the message for command keys forwarded from the grid; the IME codes mark
    /// the messages the grid hook sends back to the text box.
    /// </summary>
    private const int WM_KEYDOWN = 0x0100;
    private const int WM_IME_STARTCOMPOSITION = 0x010D;
    private const int WM_IME_ENDCOMPOSITION = 0x010E;
    private const int WM_IME_COMPOSITION = 0x010F;
    private const int WM_IME_CHAR = 0x0286;

    public const string CaptionColumnName = "Caption";

    protected virtual void OnSuggestionNeeded(SuggestionNeededEventArgs e)
    {
        SuggestionNeeded?.Invoke(this, e);
    }

    protected virtual void OnSuggestionChosen(SuggestionChosenEventArgs e)
    {
        SuggestionChosen?.Invoke(this, e);
    }

    [Category("Suggesting")]
    public event EventHandler<SuggestionNeededEventArgs> SuggestionNeeded;

    [Category("Suggesting")]
    public event EventHandler<SuggestionChosenEventArgs> SuggestionChosen;

    /// <summary>
    /// Gets or sets the distance of the suggestion window from the left edge.
    /// </summary>
    [Category("Suggesting")]
    [DefaultValue(0)]
    public int DatagridPadding
    {
        get { return datagridPadding; }
        set { datagridPadding = value; }
    }

    /// <summary>
    /// Gets or sets the maximum number of suggestions to show.
    /// </summary>
    [Category("Suggesting")]
    [DefaultValue(0)]
    public int MaxVisibleSuggestions { get; set; }

    /// <summary>
    /// Gets or sets maximum suggestion width. This value is used only if <see cref="AllowSuggestionWidthExceed"/> is <c>False</c>.
    /// </summary>
    [Category("Suggesting")]
    [DefaultValue(0)]
    public int MaxSuggestionWidth
    {
        get { return maxSuggestionWidth; }
        set { maxSuggestionWidth = value; }
    }

    /// <summary>
    /// Gets or sets minimum suggestion width.
    /// </summary>
    [Category("Suggesting")]
    [DefaultValue(0)]
    public int MinSuggestionWidth
    {
        get { return minSuggestionWidth; }
        set { minSuggestionWidth = value; }
    }

    /// <summary>
    /// Gets or sets value whether suggestion can exceed width of the textbox.
    /// </summary>
    [Category("Suggesting")]
    [DefaultValue(false)]
    public bool AllowSuggestionWidthExceed
    {
        get { return allowSuggestionWidthExceed; }
        set { allowSuggestionWidthExceed = value; }
    }

    /// <summary>
    /// Gets a value whether the suggestion list is currently shown.
    /// </summary>
    [Browsable(false)]
    public bool SuggestionListShown
    {
        get { return popupHelper.Visible; }
    }

    public int IconSize
    {
        get { return iconSize; }
    }

    /// <summary>
    /// Gets a value whether the suggestions should be shown.
    /// </summary>
    [DefaultValue(true)]
    public bool AllowSuggestions { get; set; } = true;

    /// <summary>
    /// Gets or sets the maximum number of suggestions to show.
    /// </summary>
    [Category("SuggestingData")]
    [DefaultValue(10)]
    public int MaxEntries { get; set; } = 10;

    /// <summary>
    /// Gets or sets value whether first suggestion in list will be automatically selected.
    /// </summary>
    [Category("SuggestingData")]
    [DefaultValue(true)]
    public bool AutoselectSuggestion { get; set; } = true;

    public ControlSuggestionTextBox()
    {
        InitializeComponent();

        // Debounce delay: because each text change restarts the timer, suggestions are requested
        // only after 550 ms without typing.
        timer1.Interval = 550;

        // Stopping the timer on close keeps a pending tick from reopening a pop-up the user just
        // dismissed.
        popupHelper.Closed += popupHelper_Closed;
    }

    protected virtual void CreateDataGridColumns()
    {
        // Width 100 is only a starting value, because the grid sets
        // AutomaticallyResizeColumnsToFit; the column binds to the suggestion's Caption property.
        var column1 = new DataGridColumn(CaptionColumnName, string.Empty, 100);
        column1.Binding = CaptionColumnName;
        column1.EditMode = EditModeType.NotEditable;

        dataGrid.Columns.Add(column1);
    }

    protected override void Dispose(bool disposing)
    {
        // Released whether or not disposing is true, so the hook stops handling the grid's
        // messages before teardown.
        if (subclassedDataGrid != null)
        {
            subclassedDataGrid.ReleaseHandle();
            subclassedDataGrid = null;
        }

        if (disposing)
        {
            // Undoes the subscription made in OnLoad; without it the ThemeManager singleton would
            // keep a reference to this control through the handler.
            ThemeManager.Instance.ThemeChanged -= ThemeManager_ThemeChanged;

            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    #region Overrides

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        ThemeManager.Instance.ThemeChanged += ThemeManager_ThemeChanged;
    }

    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
        base.ScaleControl(factor, specified);

        // Recomputed from the unscaled default each time, so scaling twice does not compound.
        this.iconSize = ScaleUtils.Scale(this, ControlSuggestionTextBox<T>.defaultIconSize);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// An empty array closes the pop-up. The grid is created only when the first non-empty list
    /// arrives, and AutoselectSuggestion highlights the top row.
    /// </summary>
    public virtual void SetSuggestions(T[] suggestions)
    {
        if (suggestions.Length > 0 && dataGrid == null)
        {
            CreateDataGrid();
        }

        if (suggestions.Length > 0)
        {
            var bindable = new BindableList<T>(suggestions.ToList());

            dataGrid.SetDataSource(bindable, null);

            if (bindable.Count > 0)
            {
                if (AutoselectSuggestion)
                {
                    dataGrid.SelectFirst();
                }

                var rect = GetSuggestionRectangle(getPreferredDropDownSize(suggestions));

                dataGrid.Size = rect.Size;

                // One-shot handler: it sizes the grid again just before the pop-up opens, then
                // removes itself so repeated calls do not leave handlers behind.
                CancelEventHandler opening = null;
                opening = (_, _) =>
                {
                    var rect = GetSuggestionRectangle(getPreferredDropDownSize(suggestions));
                    dataGrid.Size = rect.Size;
                    popupHelper.Opening -= opening;
                };

                popupHelper.Opening += opening;
                popupHelper.Show(this, rect.Location);
            }
            else
            {
                popupHelper.Close();
            }
        }
        else
        {
            popupHelper.Close();
        }
    }

    /// <summary>
    /// Does nothing unless the pop-up is shown and the grid has data; otherwise it sizes and places
    /// the pop-up again from the bound items.
    /// </summary>
    public void RefreshSuggestionPosition()
    {
        if (SuggestionListShown && dataGrid != null)
        {
            var dataSource = dataGrid.DataSource;

            if (dataSource != null)
            {
                var rect = GetSuggestionRectangle(getPreferredDropDownSize(dataSource.Cast<T>().ToArray()));

                dataGrid.Size = rect.Size;
                popupHelper.Show(this, rect.Location);
            }
        }
    }

    /// <summary>
    /// Sets the grid up as a flat, headerless list that selects full rows and follows hover, hooks
    /// its key and click events, and wraps it in a bordered panel that the pop-up hosts. Reading
    /// dataGrid.Handle at the end creates the window handle that the hook needs.
    /// </summary>
    [MemberNotNull(nameof(dataGrid))]
    protected virtual void CreateDataGrid()
    {
        dataGrid = new ControlDataGrid();
        dataGrid.AutoScaleMode = AutoScaleMode.None;
        dataGrid.AllowRoundedCorners = false;
        dataGrid.HoverSelection = true;
        dataGrid.FakeFocused = true;
        dataGrid.BorderStyle = BorderStyle.None;
        dataGrid.ShowColumnHeader = false;
        dataGrid.CellClicked += dataGrid_CellClicked;
        dataGrid.KeyDown += dataGrid_KeyDown;
        dataGrid.KeyPress += dataGrid_KeyPress;
        dataGrid.PreviewKeyDown += dataGrid_PreviewKeyDown;
        dataGrid.ProcessCommandKeys += dataGrid_ProcessCommandKeys;
        dataGrid.Margin = new Padding(0);
        dataGrid.EditableMode = ControlDataGrid.EditableModeType.OneClick;
        dataGrid.FullRowSelect = true;
        dataGrid.ShowFocusRectangle = false;
        dataGrid.UseOddItemBackColor = false;
        dataGrid.GridStyle = ControlDataGrid.GridStyleFormat.None;
        dataGrid.AutomaticallyResizeColumnsToFit = true;

        var trigger = new DropDownPanel(dataGrid);
        trigger.BorderStyle = BorderStyle.FixedSingle;
        trigger.AutoScaleMode = AutoScaleMode.None;
        popupHelper.AssignControl(trigger);

        CreateDataGridColumns();

        ThemeSetter.SetThemeForControl(dataGrid);

        subclassedDataGrid = new SubclassedDataGrid(this);
        subclassedDataGrid.AssignHandle(dataGrid.Handle);
    }

    /// <summary>
    /// Native hook on the grid window. It keeps the grid's IME context and swallows IME composition
    /// messages, sending them to the text box instead, so IME typing done while the grid is active
    /// is composed in the text box.
    /// </summary>
    private class SubclassedDataGrid : NativeWindow
    {
        private nint hImc;
        private ControlTextBox textBox;

        public SubclassedDataGrid(ControlTextBox textBox)
        {
            this.textBox = textBox;
        }

        protected override void OnHandleChange()
        {
            base.OnHandleChange();

            // ImmGetContext is a Windows API, so the context is fetched only when not running on
            // macOS or Unix.
            if (Environment.OSVersion.Platform != PlatformID.MacOSX &&
                Environment.OSVersion.Platform != PlatformID.Unix)
            {
                hImc = Win32.ImmGetContext(Handle);
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Win32.WM_IME_SETCONTEXT)
            {
                // A WParam of 1 means the window is becoming active; the cached context is
                // associated with it again at that point.
                if (m.WParam.ToInt32() == 1)
                {
                    Win32.ImmAssociateContext(Handle, hImc);
                }
            }
            else
            {
                if (m.Msg == WM_IME_COMPOSITION || m.Msg == WM_IME_STARTCOMPOSITION ||
                    m.Msg == WM_IME_ENDCOMPOSITION ||
                    m.Msg == WM_IME_CHAR)
                {
                    Win32.SendMessage(textBox.Handle, m.Msg, m.WParam, m.LParam);
                    return;
                }
            }

            base.WndProc(ref m);
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Height is one row per suggestion plus 1: 5 suggestions with a 20-pixel row height give 101.
    /// </summary>
    private Size getPreferredDropDownSize(T[] suggestions)
    {
        return new Size(
            ComputePreferredSuggestionWidth(suggestions),
            dataGrid.CurrentRowHeight * suggestions.Length + 1);
    }

    /// <summary>
    /// Width starts as the box width less padding on both sides and MARGIN. It grows to the
    /// preferred width if allowed, is raised to the minimum and then cut to the maximum (the
    /// maximum wins if they clash), and is then cut at the screen's right edge. Example: Width 300,
    /// padding 4 gives 290; a preferred width of 350 with exceeding allowed gives 350;
    /// MaxSuggestionWidth 320 gives 320.
    /// </summary>
    protected virtual Rectangle GetSuggestionRectangle(Size preferredSize)
    {
        var width = Width - 2 * datagridPadding - MARGIN;
        var height = preferredSize.Height;

        if (AllowSuggestionWidthExceed)
        {
            if (preferredSize.Width > width)
            {
                width = preferredSize.Width;
            }
        }

        if (MinSuggestionWidth > 0)
        {
            if (width < MinSuggestionWidth)
            {
                width = MinSuggestionWidth;
            }
        }
        if (MaxSuggestionWidth > 0)
        {
            if (width > MaxSuggestionWidth)
            {
                width = MaxSuggestionWidth;
            }
        }

        // The pop-up starts one pixel below the box, at the padding offset, in screen coordinates.
        var screenRectangle = Screen.FromControl(this).WorkingArea;
        var locationInScreen = PointToScreen(new Point(datagridPadding, Height + 1));

        width = Math.Min(width, screenRectangle.Right - locationInScreen.X);

        var availableHeight = (screenRectangle.Bottom - locationInScreen.Y);

        // When the list does not fit below, it moves above only if there is more room above.
        // Example: 150 px free below, 400 px above and a height of 200 place the top at Y − 3 −
        // Height − 200. Otherwise the height is cut to the space below.
        if (height > availableHeight)
        {
            int availableHeightAbove = locationInScreen.Y - MARGIN - 1 - Height - screenRectangle.Top;

            if (availableHeightAbove > availableHeight)
            {
                if (height > availableHeightAbove)
                {
                    height = availableHeightAbove;
                }

                locationInScreen.Y = locationInScreen.Y - MARGIN - 1 - Height - height;
            }
            else
            {
                height = availableHeight;
            }
        }

        return new Rectangle(
            PointToClient(locationInScreen),
            new Size(width, height));
    }

    /// <summary>
    /// Caption and detail columns are each at least 100 px. Contact suggestions in a non-plain box
    /// add iconSize + 2 per messenger. Example: a caption of 150 px with 2 messengers and iconSize
    /// 12 gives 150 + 28 + 8 = 186; a detail of 80 px gives 93, raised to 100; the total is 186 +
    /// 100 + 30 = 316.
    /// </summary>
    protected virtual int ComputePreferredSuggestionWidth(T[] suggestions)
    {
        int captionWidth = 100;
        int detailWidth = 100;

        foreach (var suggestion in suggestions)
        {
            int imCount = 0;
            if (!IsPlainTextBox && suggestion.Value is ContactItem)
            {
                imCount = ((ContactItem)suggestion.Value).InstantMessengers.Count;
            }

            captionWidth = Math.Max(captionWidth, TextRenderer.MeasureText(suggestion.Caption, dataGrid.Font).Width + (imCount * (iconSize + 2)) + 8);
            detailWidth = Math.Max(detailWidth, TextRenderer.MeasureText(suggestion.Detail, dataGrid.Font).Width + 5 + 8);
        }

        return captionWidth + detailWidth + 8 + 22;
    }

    protected void chooseSuggestion(ConfirmationSource confirmationSource)
    {
        choosingSuggestion = true;
        // With hover selection the row under the mouse counts; otherwise the focused row does.
        // With neither, nothing happens and the pop-up stays open.
        var value = dataGrid.HoverSelection ? dataGrid.HoveredItem : dataGrid.FocusedItem;

        if (value != null)
        {
            T contact = (T)value;

            ChooseSuggestion(contact, confirmationSource);
            OnSuggestionChosen(new SuggestionChosenEventArgs(contact, confirmationSource));
            popupHelper.Close();
        }

        choosingSuggestion = false;
    }

    protected virtual void ChooseSuggestion(T suggestion, ConfirmationSource confirmationSource)
    {
    }

    protected override void OnTextChanged(TextChangedEventArgs e)
    {
        base.OnTextChanged(e);

        // ime is on, and text was changed by ime operation
        if (EditingSelectableTextBlock || IsComposing && ImeCompositionWindowShown)
        {
            timer1.Stop();
            return;
        }

        if (popupHelper != null)
        {
            changedTextWhileSuggestionsVisible = popupHelper.Visible;
        }

        // Only user-driven changes count: the box or grid must be focused, no choice may be in
        // progress, and the change type must not be None. Calling Stop then Start resets the 550
        // ms countdown.
        if (Focused || (dataGrid != null && dataGrid.Focused))
        {
            if (!choosingSuggestion && e.Type != TextChangeType.None)
            {
                timer1.Stop();
                timer1.Start();
            }
        }
    }

    protected override void OnSelectionChanged(EventArgs e)
    {
        base.OnSelectionChanged(e);

        if (stopSuggestionOnSelection)
        {
            // Skipped inside a text operation, so a selection change caused by typing itself does
            // not cancel the request that typing scheduled.
            if (IsHandleCreated && timer1.Enabled && !InsideTextOperation)
            {
                timer1.Stop();
            }
        }
    }

    protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
    {
        if (!popupHelper.Visible)
        {
            // With the pop-up hidden, Enter or Tab cancels any pending request, so no list appears
            // after the user confirms or leaves the field.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab)
            {
                timer1.Stop();
            }
        }

        base.OnPreviewKeyDown(e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Space && e.Modifiers == Keys.Control)
        {
            // Asks for suggestions at once, without the timer; suppressing the key press keeps the
            // space out of the text.
            tryShowSuggestions();

            e.Handled = true;
            e.SuppressKeyPress = true;
        }

        base.OnKeyDown(e);
    }

    protected override bool shouldHideCaret()
    {
        // The caret is hidden only when the pop-up is not shown.
        return !popupHelper.Visible;
    }

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == WM_IME_STARTCOMPOSITION)
        {
            // Starting an IME composition closes the list so it does not cover the composition.
            popupHelper?.Close();
        }

        base.WndProc(ref m);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Escape is consumed only while the pop-up is open; otherwise the base class handles it.
        if (keyData == Keys.Escape && popupHelper.Visible)
        {
            popupHelper.Close();
            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    protected virtual void OnPopupHelperClosed()
    {
    }

    #endregion

    #region Event Handlers

    private void dataGrid_ProcessCommandKeys(object sender, KeyEventArgs e)
    {
        // The grid's command keys are rebuilt as a WM_KEYDOWN aimed at the text box, so this
        // ProcessCmdKey (Escape closing the pop-up, base shortcuts) also applies while the grid is
        // active.
        var m = Message.Create(Handle, WM_KEYDOWN, (IntPtr)(int)e.KeyData, IntPtr.Zero);
        var handled = ProcessCmdKey(ref m, e.KeyData);
        e.Handled = handled;
    }

    protected virtual void dataGrid_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Characters typed while the grid is active go to the text box's own key press handling.
        base.OnKeyPress(e);
    }

    protected virtual void dataGrid_KeyDown(object sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Return:
                // Enter with no row closes the pop-up but leaves the key unhandled. Tab chooses
                // whatever row there is and is always marked handled. Every key then also passes
                // through this box's OnKeyDown, so Ctrl+Space still works from the grid.
                if ((dataGrid.HoverSelection ? dataGrid.HoveredItem : dataGrid.FocusedItem) != null)
                {
                    chooseSuggestion(ConfirmationSource.KeyEnter);
                    e.Handled = true;
                }
                else
                {
                    popupHelper.Close();
                }

                break;
            case Keys.Tab:
                chooseSuggestion(ConfirmationSource.KeyTab);
                e.Handled = true;
                break;
            case Keys.Escape:
                popupHelper.Close();
                e.Handled = true;
                break;
        }

        OnKeyDown(e);
    }

    private void dataGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        if (e.KeyData == Keys.Tab)
        {
            // Marking Tab as an input key keeps it from moving focus, so dataGrid_KeyDown receives
            // it.
            e.IsInputKey = true;
            return;
        }

        if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right || e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
        {
            // Caret keys are handled by the text box's dialog key processing, so they move the
            // caret in the text rather than the grid selection.
            this.ProcessDialogKey(e.KeyData);
            e.IsInputKey = true;
        }
    }

    protected virtual void dataGrid_CellClicked(object sender, DataGridCellClickedEventArgs e)
    {
        // Focusing the clicked row first makes chooseSuggestion pick it when hover selection is
        // off.
        dataGrid.FocusedItem = e.BoundObject;

        chooseSuggestion(ConfirmationSource.MouseClick);
    }

    private void popupHelper_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        timer1.Stop();

        OnPopupHelperClosed();
    }

    public void timer1_Tick(object sender, EventArgs e)
    {
        if (AllowSuggestions)
        {
            // tryShowSuggestions stops the timer itself, so each pause leads to at most one
            // request.
            tryShowSuggestions();
        }
        else
        {
            timer1.Stop();
        }
    }

    private void tryShowSuggestions()
    {
        // The timer is stopped first, so Ctrl+Space also cancels a pending tick.
        timer1.Stop();

        // ime is on, and text was changed by ime operation
        if (EditingSelectableTextBlock || IsComposing && ImeCompositionWindowShown)
        {
            return;
        }

        // A request needs either focus or an open pop-up; an empty text closes the list rather
        // than asking for suggestions.
        if (!Focused && !popupHelper.Visible)
        {
            return;
        }

        if (Text.Length == 0)
        {
            popupHelper.Close();
            return;
        }

        OnSuggestionNeeded(new SuggestionNeededEventArgs(Text));
    }

    #endregion

    #region Theme Methods

    private void ThemeManager_ThemeChanged(object sender, EventArgs e)
    {
        // The grid may not exist yet; CreateDataGrid applies the current theme when it is built.
        if (dataGrid != null)
        {
            ThemeSetter.SetThemeForControl(dataGrid);
        }
    }

    #endregion
}
