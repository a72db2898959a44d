/*
 * An enumeration naming two window messages, WM_ACTIVATE and WM_CREATE.
 */
namespace MailClient.Utils;

public enum WinMsg
{
	WM_ACTIVATE,
	WM_CREATE,
}
