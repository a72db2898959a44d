using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Base of the per-account settings pages in the accounts window: a page reports whether it
/// has unsaved changes, validates and applies them, and is closed with the dialog's result.
/// </summary>
public class OptionsControl : UserControl
{
	/// <summary>
	/// Whether the page holds changes not yet applied. A page without editable fields has none.
	/// </summary>
	[Browsable(false)]
	public virtual bool Modified => false;

	/// <summary>
	/// Whether the user has changed the account's picture on this page.
	/// </summary>
	[Browsable(false)]
	public virtual bool AvatarIsChanged => false;

	/// <summary>
	/// The account picture as edited on this page; only meaningful while AvatarIsChanged.
	/// </summary>
	public virtual Image GetAccountAvatar()
	{
		return null;
	}

	/// <summary>
	/// Validates the fields of the page; false keeps the accounts window open.
	/// </summary>
	public virtual bool ValidateInput()
	{
		return ValidateChildren();
	}

	/// <summary>
	/// Writes the page's changes to the account. The base page has nothing to write.
	/// </summary>
	public virtual void Apply()
	{
	}

	/// <summary>
	/// Called when the accounts window closes; an OK result applies the changes.
	/// </summary>
	public virtual void Close(DialogResult result)
	{
		if (result == DialogResult.OK)
			Apply();
	}

	/// <summary>
	/// Gives the first (label) column of every table the same width, the widest its labels need,
	/// so the input columns of the tables line up.
	/// </summary>
	protected void AlignTableLayoutPanels(TableLayoutPanel[] panels)
	{
		int width = 0;
		foreach (TableLayoutPanel panel in panels)
		{
			if (panel == null)
				continue;
			foreach (Control control in panel.Controls)
			{
				if (panel.GetColumn(control) == 0 && panel.GetColumnSpan(control) == 1)
					width = Math.Max(width, control.GetPreferredSize(Size.Empty).Width + control.Margin.Horizontal);
			}
		}
		foreach (TableLayoutPanel panel in panels)
		{
			if (panel == null || panel.ColumnCount == 0)
				continue;
			while (panel.ColumnStyles.Count < 1)
				panel.ColumnStyles.Add(new ColumnStyle());
			panel.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, width);
		}
	}
}
