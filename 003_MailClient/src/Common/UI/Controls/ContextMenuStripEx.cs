using System.ComponentModel;

namespace MailClient.Common.UI.Controls;

public class ContextMenuStripEx : System.Windows.Forms.ContextMenuStrip
{
	public ContextMenuStripEx()
	{
	}

	/// <summary>
	/// A menu disposed with the container (of the control that owns it).
	/// </summary>
	public ContextMenuStripEx(IContainer container)
		: base(container)
	{
	}
}
