using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.Common.UI.Forms;

/// <summary>
/// A borderless form with a tool bar under the caption: a left tool strip with the action button
/// (Save, Send, ...) and a centre tool strip for the form's commands, above the content panel.
/// Subclasses fill the strips and the panel in their designer code.
/// </summary>
public class BorderlessFormWithToolbar : BorderlessForm
{
	protected TableLayoutPanel tableLayout_Top;
	protected ControlToolStrip toolStrip_Left;
	protected ControlToolStrip toolStrip_Center;
	protected ControlToolStripButton stripButton_ActionButton;
	protected Panel panel_Content;

	public BorderlessFormWithToolbar()
	{
		tableLayout_Top = new TableLayoutPanel();
		toolStrip_Left = new ControlToolStrip();
		toolStrip_Center = new ControlToolStrip();
		stripButton_ActionButton = new ControlToolStripButton();
		panel_Content = new Panel();

		SuspendLayout();
		tableLayout_Top.SuspendLayout();

		stripButton_ActionButton.Name = "stripButton_ActionButton";
		toolStrip_Left.Name = "toolStrip_Left";
		toolStrip_Left.Dock = DockStyle.Fill;
		toolStrip_Left.Items.Add(stripButton_ActionButton);
		toolStrip_Center.Name = "toolStrip_Center";
		toolStrip_Center.Dock = DockStyle.Fill;

		tableLayout_Top.Name = "tableLayout_Top";
		tableLayout_Top.Dock = DockStyle.Top;
		tableLayout_Top.AutoSize = true;
		tableLayout_Top.AutoSizeMode = AutoSizeMode.GrowAndShrink;
		tableLayout_Top.ColumnCount = 2;
		tableLayout_Top.RowCount = 1;
		tableLayout_Top.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
		tableLayout_Top.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tableLayout_Top.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		tableLayout_Top.Controls.Add(toolStrip_Left, 0, 0);
		tableLayout_Top.Controls.Add(toolStrip_Center, 1, 0);

		panel_Content.Name = "panel_Content";
		panel_Content.Dock = DockStyle.Fill;

		Controls.Add(panel_Content);
		Controls.Add(tableLayout_Top);

		tableLayout_Top.ResumeLayout(false);
		tableLayout_Top.PerformLayout();
		ResumeLayout(false);
	}

	/// <summary>
	/// The main command of the form, first in the left tool strip.
	/// </summary>
	public ControlToolStripButton ActionButton => stripButton_ActionButton;
}
