/*
 * Edits every field of an HtmlTableProperty, with one labelled row per field in a two-column
 * layout and OK and Cancel below. The TableProperties setter copies a struct into the controls,
 * and the getter builds a new struct from them. The constructor loads the reset defaults, so the
 * combos have a selection and the numbers are in range before a caller sets anything.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Dialog for the layout attributes of a table.
/// </summary>
public class FormTableProperties : Form
{
	private readonly TextBox textCaption;
	private readonly ComboBox comboCaptionAlignment;
	private readonly ComboBox comboCaptionLocation;
	/// <summary>
	/// The numeric limits match the struct's field types: 255 for the byte fields and
	/// ushort.MaxValue for the width, so the getter's narrowing casts stay in range.
	/// </summary>
	private readonly NumericUpDown numericRows;
	private readonly NumericUpDown numericColumns;
	private readonly NumericUpDown numericBorder;
	private readonly NumericUpDown numericPadding;
	private readonly NumericUpDown numericSpacing;
	private readonly ComboBox comboTableAlignment;
	private readonly NumericUpDown numericWidth;
	private readonly ComboBox comboWidthMeasurement;
	private readonly TextBox textTitle;
	private readonly TextBox textSummary;

	public FormTableProperties()
	{
		// With two columns, the label and control added by each AddRow call sit side by side on
		// one row.
		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };

		this.textCaption = new TextBox { Width = 220 };
		this.comboCaptionAlignment = EnumCombo<HorizontalAlignOption>();
		this.comboCaptionLocation = EnumCombo<VerticalAlignOption>();
		this.numericRows = new NumericUpDown { Minimum = 1, Maximum = 255 };
		this.numericColumns = new NumericUpDown { Minimum = 1, Maximum = 255 };
		this.numericBorder = new NumericUpDown { Minimum = 0, Maximum = 255 };
		this.numericPadding = new NumericUpDown { Minimum = 0, Maximum = 255 };
		this.numericSpacing = new NumericUpDown { Minimum = 0, Maximum = 255 };
		this.comboTableAlignment = EnumCombo<HorizontalAlignOption>();
		this.numericWidth = new NumericUpDown { Minimum = 0, Maximum = ushort.MaxValue };
		this.comboWidthMeasurement = EnumCombo<MeasurementOption>();
		this.textTitle = new TextBox { Width = 220 };
		this.textSummary = new TextBox { Width = 220 };

		AddRow(layout, "Caption:", this.textCaption);
		AddRow(layout, "Caption alignment:", this.comboCaptionAlignment);
		AddRow(layout, "Caption location:", this.comboCaptionLocation);
		AddRow(layout, "Rows:", this.numericRows);
		AddRow(layout, "Columns:", this.numericColumns);
		AddRow(layout, "Border size:", this.numericBorder);
		AddRow(layout, "Cell padding:", this.numericPadding);
		AddRow(layout, "Cell spacing:", this.numericSpacing);
		AddRow(layout, "Table alignment:", this.comboTableAlignment);
		AddRow(layout, "Width:", this.numericWidth);
		AddRow(layout, "Width unit:", this.comboWidthMeasurement);
		AddRow(layout, "Title:", this.textTitle);
		AddRow(layout, "Summary:", this.textSummary);

		var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
		var buttonCancel = new Button { Text = Resources.htmleditorcontrol_base.Cancel, DialogResult = DialogResult.Cancel };
		// Right-to-left flow puts the first added button, Cancel, at the right edge, with OK to
		// its left.
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(buttonCancel);
		buttons.Controls.Add(buttonOK);

		this.Controls.Add(layout);
		this.Controls.Add(buttons);
		this.AcceptButton = buttonOK;
		this.CancelButton = buttonCancel;
		this.ClientSize = new Size(380, 440);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.StartPosition = FormStartPosition.CenterParent;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;

		// Starts from a 3 by 3 table with border 1, padding 1, spacing 0 and width 100 percent,
		// with the Default entry selected in the alignment and location combos.
		this.TableProperties = new HtmlTableProperty(true);
	}

	/// <summary>
	/// Fills a drop-down list with every value of the enum as boxed items, so SelectedItem can be
	/// set from T and cast back to it.
	/// </summary>
	private static ComboBox EnumCombo<T>() where T : struct, Enum
	{
		var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140 };
		combo.Items.AddRange(Enum.GetValues(typeof(T)).Cast<object>().ToArray());
		return combo;
	}

	private static void AddRow(TableLayoutPanel layout, string label, Control control)
	{
		layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
		layout.Controls.Add(control);
	}

	public HtmlTableProperty TableProperties
	{
		// Starts from the empty struct and sets every field from the controls, so nothing from the
		// value given to the setter is carried over.
		get => new HtmlTableProperty(false)
		{
			CaptionText = this.textCaption.Text,
			CaptionAlignment = (HorizontalAlignOption)this.comboCaptionAlignment.SelectedItem,
			CaptionLocation = (VerticalAlignOption)this.comboCaptionLocation.SelectedItem,
			TableRows = (byte)this.numericRows.Value,
			TableColumns = (byte)this.numericColumns.Value,
			BorderSize = (byte)this.numericBorder.Value,
			CellPadding = (byte)this.numericPadding.Value,
			CellSpacing = (byte)this.numericSpacing.Value,
			TableAlignment = (HorizontalAlignOption)this.comboTableAlignment.SelectedItem,
			TableWidth = (ushort)this.numericWidth.Value,
			TableWidthMeasurement = (MeasurementOption)this.comboWidthMeasurement.SelectedItem,
			Title = this.textTitle.Text,
			Summary = this.textSummary.Text
		};
		set
		{
			this.textCaption.Text = value.CaptionText ?? string.Empty;
			this.comboCaptionAlignment.SelectedItem = value.CaptionAlignment;
			this.comboCaptionLocation.SelectedItem = value.CaptionLocation;
			// Rows and columns are raised to at least 1 because a Value below the box's Minimum
			// throws, and a struct made with reset false has 0 there.
			this.numericRows.Value = Math.Max(this.numericRows.Minimum, value.TableRows);
			this.numericColumns.Value = Math.Max(this.numericColumns.Minimum, value.TableColumns);
			// The other numbers need no guard: a byte always lies within 0 to 255, and a ushort
			// always lies within the width box's range.
			this.numericBorder.Value = value.BorderSize;
			this.numericPadding.Value = value.CellPadding;
			this.numericSpacing.Value = value.CellSpacing;
			this.comboTableAlignment.SelectedItem = value.TableAlignment;
			this.numericWidth.Value = value.TableWidth;
			this.comboWidthMeasurement.SelectedItem = value.TableWidthMeasurement;
			this.textTitle.Text = value.Title ?? string.Empty;
			this.textSummary.Text = value.Summary ?? string.Empty;
		}
	}
}
