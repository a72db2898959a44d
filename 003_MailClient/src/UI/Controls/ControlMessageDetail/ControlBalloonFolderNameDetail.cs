using MailClient.UI.Controls.DetailControls;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// The balloon that shows the full path of the folder a mail is in.
/// </summary>
public class ControlBalloonFolderNameDetail : ControlBalloonTextDetail
{
	public override bool IsValueSupported(object value) => value is string path && path.Length > 0;

	public override void SetValue(object value)
	{
		Caption = (string)value;
		base.SetValue(value);
	}
}
