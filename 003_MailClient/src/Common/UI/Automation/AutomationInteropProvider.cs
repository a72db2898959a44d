namespace MailClient.Common.UI.Automation;

/// <summary>
/// What the providers ask of the host's UI Automation.
/// </summary>
public static class AutomationInteropProvider
{
	/// <summary>
	/// Whether any UI Automation client listens for events; this host has no UI Automation
	/// clients (see WinApi.Win32.UiaReturnRawElementProvider), so events are not built.
	/// </summary>
	public static bool ClientsAreListening => false;
}
