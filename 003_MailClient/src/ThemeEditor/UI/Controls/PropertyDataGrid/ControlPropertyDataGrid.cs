/*
 * Lists the properties of one colour group in a two-column grid: the name comes through a plain
 * binding, and the value through CellNeedText and DrawCell, which paint a swatch for colours.
 * ShowColorProperties picks a behaviour handler from the group's path, lets it filter the visible
 * properties and set up the grid, then binds the list. Editing either toggles a bool or takes a
 * colour from a ColorDialog preloaded with CommonThemeColors; each change repaints the grid and
 * raises ThemePropertyChanged, and a replace request goes out through ReplaceEverywhereNeeded.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers;

namespace MailClient.ThemeEditor.UI.Controls.PropertyDataGrid;

/// <summary>
/// The list of the theme properties of a colour group: their names and values (colours with a
/// swatch). A double click edits a value (a colour dialog for colours, a toggle for flags); the
/// context menu replaces a colour in the whole theme.
/// </summary>
public class ControlPropertyDataGrid : UserControl
{
	/// <summary>
	/// A colour is to be replaced by another one in the whole theme.
	/// </summary>
	public class ReplaceEverywhereEventArgs : EventArgs
	{
		public ReplaceEverywhereEventArgs(Color originalColor, Color newColor)
		{
			OriginalColor = originalColor;
			NewColor = newColor;
		}

		public Color OriginalColor { get; }

		public Color NewColor { get; }
	}

	private const string NameColumnName = "Name";
	private const string ValueColumnName = "Value";

	private readonly ControlDataGrid dataGrid;
	private readonly ContextMenuStrip contextMenu;
	private readonly ToolStripMenuItem menuItemEdit;
	private readonly ToolStripMenuItem menuItemReplaceEverywhere;
	/// <summary>
	/// Kept as a private copy, so the setter's source can change without touching the dialog's
	/// colours; never null.
	/// </summary>
	private List<Color> commonThemeColors = new List<Color>();

	public ControlPropertyDataGrid()
	{
		dataGrid = new ControlDataGrid { Dock = DockStyle.Fill, Name = nameof(dataGrid), MultiSelect = false };
		dataGrid.Columns.Add(new DataGridColumn(NameColumnName, "Name", 200) { Binding = nameof(ThemeProperty.Name) });
		// The value text comes from DataGrid_CellNeedText, not from a binding, so colours show as
		// hex.
		dataGrid.Columns.Add(new DataGridColumn(ValueColumnName, "Value", 150) { UseCustomBinding = true });
		dataGrid.CellNeedText += DataGrid_CellNeedText;
		dataGrid.DrawCell += DataGrid_DrawCell;
		dataGrid.CellDoubleClicked += (s, e) => EditProperty(e.BoundObject as ThemeProperty);

		menuItemEdit = new ToolStripMenuItem("Edit", null, (s, e) => EditProperty(dataGrid.FocusedItem as ThemeProperty));
		menuItemReplaceEverywhere = new ToolStripMenuItem("Replace everywhere...", null, (s, e) => ReplaceEverywhere(dataGrid.FocusedItem as ThemeProperty));
		contextMenu = new ContextMenuStrip();
		contextMenu.Items.AddRange(new ToolStripItem[] { menuItemEdit, menuItemReplaceEverywhere });
		// The menu opens only on a focused property, and replace is offered only when its value is
		// a Color; a bool can be edited but not replaced.
		contextMenu.Opening += (s, e) =>
		{
			var property = dataGrid.FocusedItem as ThemeProperty;
			menuItemEdit.Enabled = property != null;
			menuItemReplaceEverywhere.Enabled = property?.Value is Color;
			e.Cancel = property == null;
		};
		dataGrid.ContextMenuStrip = contextMenu;
		Controls.Add(dataGrid);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			contextMenu.Dispose();
		base.Dispose(disposing);
	}

	/// <summary>
	/// A property of the theme was changed.
	/// </summary>
	public event EventHandler? ThemePropertyChanged;

	/// <summary>
	/// The user asked to replace a colour in the whole theme.
	/// </summary>
	public event EventHandler<ReplaceEverywhereEventArgs>? ReplaceEverywhereNeeded;

	/// <summary>
	/// The grid of the properties.
	/// </summary>
	[Browsable(false)]
	public ControlDataGrid DataGrid => dataGrid;

	/// <summary>
	/// The colours used most in the theme; the colour dialog offers them as custom colours.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IEnumerable<Color> CommonThemeColors
	{
		get => commonThemeColors;
		// Null clears the list; ToList copies the sequence as it is at the time of the set.
		set => commonThemeColors = value?.ToList() ?? new List<Color>();
	}

	/// <summary>
	/// Shows the visible properties of the colour group, set up by the behaviour of its kind.
	/// </summary>
	public void ShowColorProperties(ColorGroup group, IEnumerable<ThemeProperty> properties)
	{
		// A null sequence shows an empty grid; hidden properties are dropped before the handler
		// filters.
		List<ThemeProperty> list = properties?.Where(p => p.Visible).ToList() ?? new List<ThemeProperty>();
		IBehaviorHandler handler = GetBehaviorHandler(group);
		list = handler.FilterItems(group, list);
		dataGrid.BeginUpdate();
		try
		{
			// Grouping is turned off first, so a grouping set for the group shown before stays
			// only if this handler turns it on again.
			dataGrid.UseGroups = false;
			handler.DefineDataGrid(dataGrid, list);
			dataGrid.SetDataSource(list);
			dataGrid.SelectFirst();
		}
		finally
		{
			dataGrid.EndUpdate();
		}
	}

	/// <summary>
	/// Checks run in order and the first hit wins: buttons and calendar match by case-insensitive
	/// prefix, the rest by exact ordinal equality, and a null group gives an empty path and so the
	/// common handler. A path starting with ColorGroupType.ElementaryButtons, such as
	/// ColorGroupType.ElementaryButtonsToolStrip, gets the button handler.
	/// </summary>
	private static IBehaviorHandler GetBehaviorHandler(ColorGroup group)
	{
		string path = group?.FullPath ?? string.Empty;
		if (path.StartsWith(ColorGroupType.ElementaryButtons, StringComparison.OrdinalIgnoreCase)
			|| path == ColorGroupType.FormsMenuButton || path == ColorGroupType.FormsMenuCaptionButtons)
			return new ButtonBehaviorHandler();
		if (path == ColorGroupType.AccountWizardCards || path == ColorGroupType.SpecialCards)
			return new CardsBehaviorHandler();
		if (path.StartsWith(ColorGroupType.SpecialCalendar, StringComparison.OrdinalIgnoreCase)
			|| path == ColorGroupType.SpecialSidebarCalendar || path == ColorGroupType.SpecialDateSelector)
			return new CalendarBehaviorHandler();
		if (path == ColorGroupType.ElementaryDatagrid || path == ColorGroupType.FormsMainDatagrid || path == ColorGroupType.SpecialSidebarDatagrid)
			return new DataGridBehaviorHandler();
		if (path == ColorGroupType.ElementaryTreeview || path == ColorGroupType.FormsMainTreeview)
			return new TreeViewBehaviorHandler();
		if (path == ColorGroupType.ElementaryTextbox)
			return new TextBoxBehaviorHandler();
		if (path == ColorGroupType.SpecialMessages || path == ColorGroupType.FormsMail)
			return new MessageBehaviorHandler();
		if (path == ColorGroupType.FormsGeneral || path == ColorGroupType.FormsMain || path == ColorGroupType.ElementaryGeneral)
			return new GeneralFormBehaviorHandler();
		return new CommonBehaviorHandler();
	}

	/// <summary>
	/// Empty colours and null give empty text. An opaque colour is rebuilt from its RGB so ToHtml
	/// writes hex, not a colour name: 255,0,0 gives #FF0000. A translucent one writes alpha first,
	/// so A=128, R=16, G=32, B=48 gives #80102030.
	/// </summary>
	private static string FormatValue(object? value)
	{
		return value switch
		{
			Color color when color.IsEmpty => string.Empty,
			Color color => color.A == 255 ? ColorTranslator.ToHtml(Color.FromArgb(color.R, color.G, color.B)) : $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}",
			null => string.Empty,
			_ => value.ToString() ?? string.Empty,
		};
	}

	private void DataGrid_CellNeedText(object? sender, DataGridCellNeedValueEventArgs e)
	{
		if (e.Column.Name == ValueColumnName && e.BoundObject is ThemeProperty property)
			e.Value = FormatValue(property.Value);
	}

	private void DataGrid_DrawCell(object? sender, DrawDataGridCellEventArgs e)
	{
		// Only the value cell of a Color property is painted here; other cells keep the grid's own
		// drawing, with the text from CellNeedText.
		if (e.Column.Name != ValueColumnName || e.BoundObject is not ThemeProperty property || property.Value is not Color color)
			return;
		Rectangle bounds = e.ClientBounds;
		// The swatch is twice as wide as high, with 3 pixels above and below: a 20-pixel row gives
		// a 28 by 14 swatch at 2,3, and rows under 10 pixels keep the 4-pixel minimum height.
		int size = Math.Max(4, bounds.Height - 6);
		var swatch = new Rectangle(bounds.Left + 2, bounds.Top + (bounds.Height - size) / 2, size * 2, size);
		if (!color.IsEmpty)
		{
			using (var brush = new SolidBrush(color))
				e.Graphics.FillRectangle(brush, swatch);
		}
		e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
		var textBounds = new Rectangle(swatch.Right + 4, bounds.Top, Math.Max(0, bounds.Right - swatch.Right - 4), bounds.Height);
		TextRenderer.DrawText(e.Graphics, FormatValue(color), e.Font, textBounds, e.TextColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		e.Handled = true;
	}

	private bool PickColor(Color initial, out Color picked)
	{
		using (var dialog = new ColorDialog { FullOpen = true, AnyColor = true, Color = initial })
		{
			// At most 16 colours, packed as the dialog expects with red in the low byte: R=0x12,
			// G=0x34, B=0x56 gives 0x563412.
			dialog.CustomColors = commonThemeColors.Take(16).Select(c => c.R | (c.G << 8) | (c.B << 16)).ToArray();
			bool ok = dialog.ShowDialog(FindForm()) == DialogResult.OK;
			// The dialog has no alpha; the alpha of the former colour is kept.
			picked = ok ? Color.FromArgb(initial.IsEmpty ? 255 : initial.A, dialog.Color) : initial;
			return ok;
		}
	}

	private void EditProperty(ThemeProperty? property)
	{
		if (property == null)
			return;
		object? value = property.Value;
		if (value is Color color)
		{
			// Cancelling, or picking the same ARGB value, changes nothing and raises no event.
			if (!PickColor(color, out Color picked) || picked.ToArgb() == color.ToArgb())
				return;
			property.Value = picked;
		}
		else if (value is bool flag)
		{
			property.Value = !flag;
		}
		else
		{
			return;
		}
		dataGrid.Invalidate();
		ThemePropertyChanged?.Invoke(this, EventArgs.Empty);
	}

	private void ReplaceEverywhere(ThemeProperty? property)
	{
		if (property?.Value is not Color color || !PickColor(color, out Color picked) || picked.ToArgb() == color.ToArgb())
			return;
		// The listener does the replacing; this control only repaints and reports the change
		// afterwards.
		ReplaceEverywhereNeeded?.Invoke(this, new ReplaceEverywhereEventArgs(color, picked));
		dataGrid.Invalidate();
		ThemePropertyChanged?.Invoke(this, EventArgs.Empty);
	}
}
