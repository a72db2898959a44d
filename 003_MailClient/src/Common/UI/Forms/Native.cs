namespace MailClient.Common.UI.Forms;

/// <summary>
/// Window message numbers the forms handle.
/// </summary>
public static class Native
{
	public enum Msgs
	{
		WM_ACTIVATE = 0x0006,
		WM_CLOSE = 0x0010,
		WM_KEYDOWN = 0x0100,
	}
}
