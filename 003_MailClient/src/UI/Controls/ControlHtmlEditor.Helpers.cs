using System.Windows.Forms;

namespace MailClient.UI.Controls;

// Members that the pieces of the editor call and no piece holds.
public partial class ControlHtmlEditor
{
	/// <summary>
	/// Paints the background as the base control does (inside the border drawn by OnPaintBackground).
	/// </summary>
	private void dag(PaintEventArgs e) => base.OnPaintBackground(e);

	/// <summary>
	/// Takes the text selected in the editor when the context menu opens: cutting, copying and
	/// translating need a selection.
	/// </summary>
	private void daq(string selectedText)
	{
		bool hasSelection = !string.IsNullOrEmpty(selectedText);
		void Apply()
		{
			menuItem_Context_Cut.Enabled = hasSelection;
			menuItem_Context_Copy.Enabled = hasSelection;
			menuItem_Context_Translate.Enabled = hasSelection;
		}
		if (InvokeRequired)
			BeginInvoke(new Action(Apply));
		else
			Apply();
	}

	/// <summary>
	/// Shows or hides a button of the edit tool strip (hidden buttons take no place in the strip).
	/// </summary>
	private static void SetButtonStripVisibility(MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem button, bool visible)
	{
		button.Visibility = visible
			? MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Visible
			: MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItemVisibility.Hidden;
	}
}
