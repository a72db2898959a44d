/*
 * A context menu strip that offers both base constructors and adds no behavior of its own.
 */
using System.ComponentModel;

namespace MailClient.Common.UI.Controls;

public class ContextMenuStripEx : System.Windows.Forms.ContextMenuStrip
{
	public ContextMenuStripEx()
	{
	}

	public ContextMenuStripEx(IContainer container)
		: base(container)
	{
	}
}
