/*
 * A balloon detail control whose caption is always the connection-failed resource text and whose
 * body text is the value given to SetValue, or empty text when that value is null or not a string.
 */
using MailClient.Settings;
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Resources;

namespace MailClient.UI.Controls.DetailControls;

public class ControlBalloonAccountDetail : ControlBalloonTextDetail
{
	private IContainer components;

	public ControlBalloonAccountDetail()
	{
		InitializeComponent();
		LimitLeftColumnWidth = false;
	}

	#region override

	public override void SetValue(object value)
	{
		// Both sides are typed object, so this is a reference comparison: it skips work only when
		// the same instance is passed again.
		if (Value == value)
			return;

		base.SetValue(value);
		this.Caption = string.Format(UI_base.ConnectionFailedCaption);
		Text = value as string ?? string.Empty;
	}
	#endregion override

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlBalloonAccountDetail));
		SuspendLayout();
		resources.ApplyResources(this, "$this");
		Cursor = Cursors.Arrow;
		Name = "ControlBalloonAccountDetail";
		ResumeLayout(false);
	}
}
