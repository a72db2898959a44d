namespace MailClient.UI.Forms;

public static class UISettingsManager
{
	private static formSettings? settingsForm;

	/// <summary>
	/// Shows the settings window (one at a time: an open one comes to the front). <paramref name="page"/>
	/// names the page the caller is about (Calendar, Compose, ...; empty for none); the window opens at
	/// its first page.
	/// </summary>
	public static void ShowSettings(string page = "")
	{
		if (settingsForm == null || settingsForm.IsDisposed)
		{
			settingsForm = new formSettings();
			settingsForm.FormClosed += (sender, e) => settingsForm = null;
		}
		settingsForm.Show();
		settingsForm.Activate();
	}
}
