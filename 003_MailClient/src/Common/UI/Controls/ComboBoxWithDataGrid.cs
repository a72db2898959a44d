using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// A combo box whose list is a <see cref="ControlDataGrid.ControlDataGrid"/>: the owner sets the
/// grid's columns and data source, and the combo lists the grid's rows, showing the text of the
/// first column. It can be editable, select by typed letters and show a placeholder when empty.
/// </summary>
public class ComboBoxWithDataGrid : System.Windows.Forms.ComboBox, IRoundedCornersControl
{
	private string placeholderText = string.Empty;
	private bool useDatagridForPaint = true;
	private BorderStyle borderStyle = BorderStyle.FixedSingle;
	private bool syncingItems;

	public ComboBoxWithDataGrid()
	{
		DropDownStyle = ComboBoxStyle.DropDownList;
		DataGrid = new ControlDataGrid.ControlDataGrid();
		DataGrid.RowsRebuilt += DataGrid_RowsRebuilt;
		DrawMode = DrawMode.OwnerDrawFixed;
	}

	/// <summary>
	/// The grid that holds the columns and the items of the list.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ControlDataGrid.ControlDataGrid DataGrid { get; }

	/// <summary>
	/// Typing a letter selects the next item whose text starts with it.
	/// </summary>
	[DefaultValue(false)]
	public bool UseLetterLookup { get; set; }

	/// <summary>
	/// Whether a text of one's own can be typed besides picking an item of the list.
	/// </summary>
	[DefaultValue(false)]
	public bool Editable
	{
		get => DropDownStyle == ComboBoxStyle.DropDown;
		set => DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
	}

	/// <summary>
	/// The gray text shown while nothing is typed or picked.
	/// </summary>
	[DefaultValue("")]
	public string PlaceholderText
	{
		get => placeholderText;
		set
		{
			placeholderText = value ?? string.Empty;
			Invalidate();
		}
	}

	/// <summary>
	/// Whether the placeholder is what the combo shows (nothing typed or picked).
	/// </summary>
	[Browsable(false)]
	public bool IsPlaceholder => string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(placeholderText);

	/// <summary>
	/// Raised when the user changes the typed text of an editable combo.
	/// </summary>
	public event EventHandler? EditedTextChanged;

	/// <summary>
	/// Whether the items are drawn with the grid's first column (true) or as their plain text.
	/// </summary>
	[DefaultValue(true)]
	public bool UseDatagridForPaint
	{
		get => useDatagridForPaint;
		set
		{
			useDatagridForPaint = value;
			DrawMode = value ? DrawMode.OwnerDrawFixed : DrawMode.Normal;
			Invalidate();
		}
	}

	/// <summary>
	/// The border of the combo: none draws it flat without a frame.
	/// </summary>
	[DefaultValue(BorderStyle.FixedSingle)]
	public BorderStyle BorderStyle
	{
		get => borderStyle;
		set
		{
			borderStyle = value;
			FlatStyle = value == BorderStyle.None ? FlatStyle.Flat : FlatStyle.Standard;
			Invalidate();
		}
	}

	[DefaultValue(true)]
	public bool AllowRoundedCorners { get; set; } = true;

	/// <summary>
	/// The text of an item as the grid's first column shows it.
	/// </summary>
	public string GetItemText(int index)
	{
		if (index < 0 || index >= Items.Count)
			return string.Empty;
		object item = Items[index];
		if (DataGrid.Columns.Count > 0)
			return DataGrid.GetCellText(DataGrid.Columns[0], item);
		return GetItemText(item);
	}

	private void DataGrid_RowsRebuilt(object? sender, EventArgs e)
	{
		// The combo lists the grid's rows; the item picked stays picked when it is still there.
		object? selected = SelectedItem;
		string text = Text;
		syncingItems = true;
		try
		{
			BeginUpdate();
			Items.Clear();
			foreach (var item in DataGrid.RowItems)
				Items.Add(item);
			EndUpdate();

			if (selected != null && Items.Contains(selected))
				SelectedItem = selected;
			else if (Editable)
				Text = text;
		}
		finally
		{
			syncingItems = false;
		}
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		if (!syncingItems && Editable && Focused)
			EditedTextChanged?.Invoke(this, EventArgs.Empty);
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		if (UseLetterLookup && !Editable && !char.IsControl(e.KeyChar) && Items.Count > 0)
		{
			string letter = e.KeyChar.ToString();
			int start = SelectedIndex;
			for (int i = 1; i <= Items.Count; i++)
			{
				int index = (start + i) % Items.Count;
				if (index < 0)
					index += Items.Count;
				if (GetItemText(index).StartsWith(letter, StringComparison.CurrentCultureIgnoreCase))
				{
					SelectedIndex = index;
					break;
				}
			}
			e.Handled = true;
			return;
		}
		base.OnKeyPress(e);
	}

	protected override void OnDrawItem(DrawItemEventArgs e)
	{
		base.OnDrawItem(e);
		e.DrawBackground();
		string text;
		Color color = e.ForeColor;
		if (e.Index < 0)
		{
			text = IsPlaceholder ? placeholderText : Text;
			if (IsPlaceholder)
				color = SystemColors.GrayText;
		}
		else
		{
			text = GetItemText(e.Index);
		}
		TextRenderer.DrawText(e.Graphics, text, e.Font ?? Font, e.Bounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
		e.DrawFocusRectangle();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			DataGrid.RowsRebuilt -= DataGrid_RowsRebuilt;
			DataGrid.Dispose();
		}
		base.Dispose(disposing);
	}

	// Painting members for subclasses that draw the box themselves: the area for the content, the
	// arrow button, whether the button is down and how the arrow is drawn.

	/// <summary>True while the left mouse button is down on the box.</summary>
	protected bool buttonPushed;

	/// <summary>Whether the arrow button is drawn as the system draws it (else as a plain themed arrow).</summary>
	[DefaultValue(false)]
	public bool UseSystemDropDownPaint { get; set; }

	/// <summary>The part of the box with the arrow button, at its right edge.</summary>
	protected Rectangle DropDownArrowRectangle
	{
		get
		{
			int width = SystemInformation.VerticalScrollBarWidth;
			return new Rectangle(ClientSize.Width - width, 0, width, ClientSize.Height);
		}
	}

	/// <summary>The part of the box for its content: inside the border, left of the arrow button.</summary>
	protected Rectangle clientAreaRectangle
	{
		get
		{
			var arrow = DropDownArrowRectangle;
			return new Rectangle(1, 1, Math.Max(0, arrow.Left - 2), Math.Max(0, ClientSize.Height - 2));
		}
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			buttonPushed = true;
			Invalidate();
		}
		base.OnMouseDown(e);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		if (buttonPushed)
		{
			buttonPushed = false;
			Invalidate();
		}
		base.OnMouseUp(e);
	}

	protected override void OnDropDownClosed(EventArgs e)
	{
		buttonPushed = false;
		Invalidate();
		base.OnDropDownClosed(e);
	}
}
