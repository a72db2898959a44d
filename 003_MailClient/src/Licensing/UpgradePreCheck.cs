using System.Reflection;
using System.Windows.Forms;
using Foundation;
using MailClient.Resources;

namespace MailClient.Licensing;

/// <summary>
/// Checks, before the program starts, that the stored licence covers the running version (the
/// licence keeps its highest allowed version in the user defaults under HighestAllowedVersion).
/// </summary>
public static class UpgradePreCheck
{
	private const string HighestAllowedVersionKey = "HighestAllowedVersion";

	/// <summary>
	/// True when the program may start. When the licence does not cover this version the user is
	/// asked (if <paramref name="askUser"/>) whether to go on offline or quit; without asking the
	/// answer is quit.
	/// </summary>
	public static bool Check(bool askUser)
	{
		string? highestAllowedVersion = NSUserDefaults.StandardUserDefaults[HighestAllowedVersionKey] as NSString;
		if (!IsCurrentVersionTooHigh(highestAllowedVersion))
			return true;
		if (!askUser)
			return false;
		return System.Windows.Forms.MessageBox.Show(Licensing_base.zaltaVikThisVersion + Environment.NewLine + Environment.NewLine + Licensing_base.zaltaVikInOrderToContinue + Environment.NewLine + Environment.NewLine + Licensing_base.zaltaVikWorkOffline + "?", Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
	}

	/// <summary>
	/// True when the running version is above <paramref name="highestAllowedVersion"/>, compared on
	/// as many parts as that version names ("10.3" covers every 10.3.x). Empty covers every version.
	/// </summary>
	public static bool IsCurrentVersionTooHigh(string? highestAllowedVersion)
	{
		if (string.IsNullOrWhiteSpace(highestAllowedVersion))
			return false;
		Version? current = Assembly.GetExecutingAssembly().GetName().Version;
		if (current == null)
			return false;
		string[] allowedParts = highestAllowedVersion!.Trim().Split('.');
		int[] currentParts = { current.Major, current.Minor, Math.Max(current.Build, 0), Math.Max(current.Revision, 0) };
		for (int i = 0; i < allowedParts.Length && i < currentParts.Length; i++)
		{
			if (!int.TryParse(allowedParts[i], out int allowed))
				return false;
			if (currentParts[i] != allowed)
				return currentParts[i] > allowed;
		}
		return false;
	}
}
