using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>The accessibility object of the application's own controls and forms.</summary>
public class CommonControlAccessibleObject : Control.ControlAccessibleObject
{
	public CommonControlAccessibleObject(Control owner)
		: base(owner)
	{
	}
}
