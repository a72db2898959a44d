using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Controls.DetailControls;

/// <summary>
/// The content of a detail balloon: it shows the details of one value (a mail, an event, an
/// attachment...). The balloon form asks whether a value is supported, sets it and tells when it
/// is hidden or closed.
/// </summary>
public class ControlBalloonDetail : UserControl
{
	/// <summary>
	/// The value shown.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? Value { get; private set; }

	/// <summary>
	/// What else is known about the value (for example the sender of an attachment).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? AdditionalInfo { get; set; }

	/// <summary>
	/// Whether the control can show the value.
	/// </summary>
	public virtual bool IsValueSupported(object value) => value != null;

	/// <summary>
	/// Shows the value.
	/// </summary>
	public virtual void SetValue(object value)
	{
		Value = value;
		PerformLayout();
		Invalidate();
	}

	/// <summary>
	/// The balloon form is closing.
	/// </summary>
	public virtual void FormClosing(object sender, FormClosingEventArgs e)
	{
	}

	/// <summary>
	/// The balloon form is being hidden.
	/// </summary>
	public virtual void FormHiding()
	{
	}

	/// <summary>
	/// The window that owns the dialogs opened from the balloon: the window the balloon belongs
	/// to (the balloon itself closes when it loses the focus).
	/// </summary>
	protected Control? FindDialogsOwner()
	{
		Form? form = FindForm();
		return form?.Owner ?? form;
	}
}
