using System.Drawing;
using MailClient.Common.UI;
using System.ComponentModel;

namespace MailClient.UI.Forms;

/// <summary>
/// The application's borderless form.
/// </summary>
public class BorderlessBaseForm : MailClient.Common.UI.Forms.BorderlessForm, ISupportInitialize
{
	/// <summary>A length in pixels at 96 DPI, scaled to the form's DPI.</summary>
	public int Scale(int value) => ScaleUtils.Scale(this, value);

	/// <summary>A size in pixels at 96 DPI, scaled to the form's DPI.</summary>
	public Size Scale(Size size) => ScaleUtils.Scale(this, size);
	private int initializing;

	/// <summary>Whether the designer code is still setting the form up (between BeginInit and EndInit).</summary>
	protected bool IsInitializing => initializing > 0;

	/// <summary>
	/// The designer code starts setting the form up: its layout waits until <see cref="EndInit"/>.
	/// </summary>
	public void BeginInit()
	{
		if (initializing++ == 0)
		{
			SuspendLayout();
		}
	}

	/// <summary>The designer code is done: the form is laid out once with everything in place.</summary>
	public void EndInit()
	{
		if (initializing > 0 && --initializing == 0)
		{
			ResumeLayout(true);
		}
	}
}
