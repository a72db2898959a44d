namespace MailClient.Utils.HookLib;

/// <summary>The kinds of Windows message hooks (the WH_ values of SetWindowsHookEx).</summary>
public enum SWH_ID
{
	WH_CALLWNDPROC = 4,
	WH_CALLWNDPROCRET = 12
}
