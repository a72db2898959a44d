/*
 * Lets the user set an image's width and height, optionally tied together by the width-to-height
 * ratio in ratio. Changing either box runs KeepRatio. While proportions are kept it recomputes the
 * other side; otherwise it just records the new ratio. The updating flag stops the programmatic
 * change of the second box from starting another round. The ImageWidth and ImageHeight setters
 * also use it to load values without scaling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HtmlEditorControl;

/// <summary>
/// Edits the displayed size of an image. With proportions kept, changing one side scales the other.
/// </summary>
public class FormImageProperties : Form
{
	private readonly NumericUpDown numericWidth;
	private readonly NumericUpDown numericHeight;
	private readonly CheckBox checkProportions;
	private readonly CheckBox checkEnlarge;
	/// <summary>
	/// Width divided by height. It starts at 1 and is refreshed by UpdateRatio after each setter
	/// and each unlinked edit.
	/// </summary>
	private double ratio = 1.0;
	private bool updating;

	public FormImageProperties()
	{
		var labelWidth = new Label { Text = "Width:", AutoSize = true, Location = new Point(12, 15) };
		this.numericWidth = new NumericUpDown { Location = new Point(90, 12), Width = 90, Minimum = 1, Maximum = 20000 };
		var labelHeight = new Label { Text = "Height:", AutoSize = true, Location = new Point(12, 45) };
		this.numericHeight = new NumericUpDown { Location = new Point(90, 42), Width = 90, Minimum = 1, Maximum = 20000 };
		this.checkProportions = new CheckBox { Text = "Keep proportions", AutoSize = true, Location = new Point(12, 75), Checked = true };
		this.checkEnlarge = new CheckBox { Text = "Enlarge smaller images", AutoSize = true, Location = new Point(12, 100) };
		var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 135) };
		var buttonCancel = new Button { Text = Resources.htmleditorcontrol_base.Cancel, DialogResult = DialogResult.Cancel, Location = new Point(191, 135) };

		this.numericWidth.ValueChanged += (s, e) => this.KeepRatio(true);
		this.numericHeight.ValueChanged += (s, e) => this.KeepRatio(false);

		this.Controls.AddRange(new Control[] { labelWidth, this.numericWidth, labelHeight, this.numericHeight, this.checkProportions, this.checkEnlarge, buttonOK, buttonCancel });
		this.AcceptButton = buttonOK;
		this.CancelButton = buttonCancel;
		this.ClientSize = new Size(280, 170);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.StartPosition = FormStartPosition.CenterParent;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.ShowInTaskbar = false;
	}

	private void KeepRatio(bool widthChanged)
	{
		if (this.updating)
			return;

		this.updating = true;
		try
		{
			// Example: 300 by 200 gives ratio 1.5. Changing the width to 450 sets the height to
			// round(450 / 1.5) = 300, and the ValueChanged this raises on the height returns at
			// once because updating is set.
			if (this.checkProportions.Checked && this.ratio > 0)
			{
				if (widthChanged)
					this.numericHeight.Value = Clamp(this.numericHeight, Math.Round((double)this.numericWidth.Value / this.ratio));
				else
					this.numericWidth.Value = Clamp(this.numericWidth, Math.Round((double)this.numericHeight.Value * this.ratio));
			}
			else
			{
				// With proportions off, the current shape becomes the ratio, so ticking Keep
				// proportions later preserves the shape the user set.
				this.UpdateRatio();
			}
		}
		finally
		{
			this.updating = false;
		}
	}

	private void UpdateRatio()
	{
		if (this.numericHeight.Value > 0)
			this.ratio = (double)this.numericWidth.Value / (double)this.numericHeight.Value;
	}

	/// <summary>
	/// Keeps a computed value inside the box's Minimum and Maximum (1 to 20000), since assigning an
	/// out-of-range Value to a NumericUpDown throws.
	/// </summary>
	private static decimal Clamp(NumericUpDown box, double value) => Math.Min(box.Maximum, Math.Max(box.Minimum, (decimal)value));

	public int ImageWidth
	{
		get => (int)this.numericWidth.Value;
		set
		{
			// Loads without scaling the height. The ratio taken afterwards uses the current
			// height, so it matches the loaded image only once both setters have run.
			this.updating = true;
			this.numericWidth.Value = Clamp(this.numericWidth, value);
			this.updating = false;
			this.UpdateRatio();
		}
	}

	public int ImageHeight
	{
		get => (int)this.numericHeight.Value;
		set
		{
			this.updating = true;
			this.numericHeight.Value = Clamp(this.numericHeight, value);
			this.updating = false;
			this.UpdateRatio();
		}
	}

	public bool PreserveProportions => this.checkProportions.Checked;

	public bool EnlargeSmaller
	{
		get => this.checkEnlarge.Checked;
		set => this.checkEnlarge.Checked = value;
	}
}
