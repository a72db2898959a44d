/*
 * Shows a font as editable controls and hands back the edited values through the HtmlFont
 * property. The setter keeps a copy of the whole struct, so fields the dialog has no control for
 * survive the round trip. The getter starts from that copy and overwrites only the shown fields.
 * Two change handlers keep subscript and superscript mutually exclusive.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Dialog for the font name, HTML size and text styles of the selection.
/// </summary>
public class FormFontAttribute : Form
{
	private readonly ComboBox comboName;
	private readonly ComboBox comboSize;
	private readonly CheckBox checkBold;
	private readonly CheckBox checkItalic;
	private readonly CheckBox checkUnderline;
	private readonly CheckBox checkStrikeout;
	private readonly CheckBox checkSubscript;
	private readonly CheckBox checkSuperscript;
	/// <summary>
	/// Holds the last value passed to the setter. Until the setter runs it is the default struct,
	/// so RealSize is 0 and the pass-through fields hold their zero values.
	/// </summary>
	private HtmlFontProperty font;

	public FormFontAttribute()
	{
		var labelName = new Label { Text = "Font:", AutoSize = true, Location = new Point(12, 15) };
		// An editable combo rather than a drop-down list, so a name that is not among the
		// installed families can still be typed or kept.
		this.comboName = new ComboBox { Location = new Point(80, 12), Width = 220 };
		this.comboName.Items.AddRange(FontFamily.Families.Select(f => (object)f.Name).ToArray());
		var labelSize = new Label { Text = "Size:", AutoSize = true, Location = new Point(12, 45) };
		this.comboSize = new ComboBox { Location = new Point(80, 42), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
		// Holds every HtmlFontSize value, Default included, as boxed enums; the setter's
		// SelectedItem assignment finds its entry by enum equality.
		this.comboSize.Items.AddRange(Enum.GetValues(typeof(HtmlFontSize)).Cast<object>().ToArray());

		this.checkBold = new CheckBox { Text = "Bold", AutoSize = true, Location = new Point(12, 75) };
		this.checkItalic = new CheckBox { Text = "Italic", AutoSize = true, Location = new Point(110, 75) };
		this.checkUnderline = new CheckBox { Text = "Underline", AutoSize = true, Location = new Point(210, 75) };
		this.checkStrikeout = new CheckBox { Text = "Strikeout", AutoSize = true, Location = new Point(12, 100) };
		this.checkSubscript = new CheckBox { Text = "Subscript", AutoSize = true, Location = new Point(110, 100) };
		this.checkSuperscript = new CheckBox { Text = "Superscript", AutoSize = true, Location = new Point(210, 100) };
		// Subscript and superscript exclude each other.
		this.checkSubscript.CheckedChanged += (s, e) => { if (this.checkSubscript.Checked) this.checkSuperscript.Checked = false; };
		this.checkSuperscript.CheckedChanged += (s, e) => { if (this.checkSuperscript.Checked) this.checkSubscript.Checked = false; };

		var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(144, 135) };
		var buttonCancel = new Button { Text = Resources.htmleditorcontrol_base.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(225, 135) };

		this.Controls.AddRange(new Control[] { labelName, this.comboName, labelSize, this.comboSize, this.checkBold, this.checkItalic, this.checkUnderline, this.checkStrikeout, this.checkSubscript, this.checkSuperscript, buttonOK, buttonCancel });
		this.AcceptButton = buttonOK;
		this.CancelButton = buttonCancel;
		this.ClientSize = new Size(314, 170);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.StartPosition = FormStartPosition.CenterParent;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
	}

	/// <summary>
	/// Values not shown in the dialog (real size, alignment, direction) pass through unchanged.
	/// </summary>
	public HtmlFontProperty HtmlFont
	{
		get
		{
			var result = this.font;
			result.Name = this.comboName.Text;
			// With no selection the getter falls back to Default, the value meaning no size set.
			result.Size = this.comboSize.SelectedItem is HtmlFontSize size ? size : HtmlFontSize.Default;
			result.Bold = this.checkBold.Checked;
			result.Italic = this.checkItalic.Checked;
			result.Underline = this.checkUnderline.Checked;
			result.Strikeout = this.checkStrikeout.Checked;
			result.Subscript = this.checkSubscript.Checked;
			result.Superscript = this.checkSuperscript.Checked;
			return result;
		}
		set
		{
			this.font = value;
			// Text is used rather than SelectedItem, so a name missing from the list is still
			// shown.
			this.comboName.Text = value.Name ?? string.Empty;
			this.comboSize.SelectedItem = value.Size;
			this.checkBold.Checked = value.Bold;
			this.checkItalic.Checked = value.Italic;
			this.checkUnderline.Checked = value.Underline;
			this.checkStrikeout.Checked = value.Strikeout;
			// Order matters when both flags are true: checking Subscript clears nothing, then
			// checking Superscript clears Subscript. Such a value therefore comes back with only
			// Superscript set.
			this.checkSubscript.Checked = value.Subscript;
			this.checkSuperscript.Checked = value.Superscript;
		}
	}
}
