using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// User control whose preferred size is computed by the derived control rather than from the
/// layout of its children.
/// </summary>
public class PreferredSizeUserControl : UserControl
{
	public override Size GetPreferredSize(Size proposedSize)
	{
		return GetPreferredSizeInternal(proposedSize);
	}

	/// <summary>
	/// The preferred size for the given proposed size; by default the size that the layout of
	/// the children asks for.
	/// </summary>
	protected virtual Size GetPreferredSizeInternal(Size proposedSize)
	{
		return base.GetPreferredSize(proposedSize);
	}
}
