using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Opens the settings window and tells the open windows when the settings were changed in it.
/// </summary>
public static class UISettingsManager
{
	/// <summary>
	/// Raised after the settings window was closed with its changes kept.
	/// </summary>
	public static event EventHandler? SettingsChanged;

	/// <summary>
	/// Shows the settings window at the given page (the first page when empty).
	/// </summary>
	public static DialogResult ShowSettings(string page = "")
	{
		using var form = new formSettings { SelectedPage = page };
		DialogResult result = form.ShowDialog(UIUtils.FindMainForm());
		if (result == DialogResult.OK)
			SettingsChanged?.Invoke(null, EventArgs.Empty);
		return result;
	}
}
