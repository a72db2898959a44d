/*
 * Asks the Windows network API for the local machine's join status and frees any buffer it
 * returned. The result is true only when the call succeeds and reports domain membership.
 */
using MailClient.Collections;
using MailClient.ErrorReporter;
using MailClient.Settings;
using WinApi;

namespace MailClient.Utils;

class DomainUtils
{
	public static bool IsJoinedToDomain()
	{
		Win32.NetJoinStatus status = 0;

		var buffer = IntPtr.Zero;                
		var ret = Win32.NetGetJoinInformation(null!, out buffer, out status);
		if (buffer != IntPtr.Zero)
		{
			Win32.NetApiBufferFree(buffer);
		}	

		return ret == 0 && status == Win32.NetJoinStatus.DomainName;
	}
}
