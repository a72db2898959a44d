using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.Freebusy;

/// <summary>
/// The base of the free/busy views of attendees: the themed color of their column headers (the
/// row of time slots over all attendees).
/// </summary>
public class ControlFreebusy : Panel
{
	private Color columnHeaderBackColor = SystemColors.Window;

	/// <summary>
	/// The background of the column headers.
	/// </summary>
	public Color ColumnHeaderBackColor
	{
		get => columnHeaderBackColor;
		set
		{
			if (columnHeaderBackColor == value)
				return;
			columnHeaderBackColor = value;
			OnColumnHeaderBackColorChanged(EventArgs.Empty);
			Invalidate(true);
		}
	}

	/// <summary>
	/// Called when <see cref="ColumnHeaderBackColor"/> changed; a derived view applies it to its headers.
	/// </summary>
	protected virtual void OnColumnHeaderBackColorChanged(EventArgs e)
	{
	}
}
