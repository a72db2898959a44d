using System.Runtime.InteropServices;

namespace MailClient.Utils.HookLib;

/// <summary>Installs Windows message hooks (SetWindowsHookEx) on a thread and reports each message to a handler.</summary>
public class HookLibClass
{
	private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

	private readonly Dictionary<SWH_ID, (IntPtr Handle, HookProc Proc)> hooks = new();

	/// <summary>Hooks the messages of the thread (0: the current one) and calls <paramref name="handler"/> for each.</summary>
	/// <exception cref="System.ComponentModel.Win32Exception">The hook could not be installed.</exception>
	public void SetHook(SWH_ID hookId, int threadId, EventHandler<HookEventArgs> handler)
	{
		ClearTheHook(hookId);
		HookProc proc = null!;
		proc = (code, wParam, lParam) =>
		{
			if (code >= 0)
				handler(this, new HookEventArgs(code, wParam, lParam));
			return CallNextHookEx(hooks.TryGetValue(hookId, out var hook) ? hook.Handle : IntPtr.Zero, code, wParam, lParam);
		};
		IntPtr handle = SetWindowsHookEx((int)hookId, proc, IntPtr.Zero, threadId == 0 ? GetCurrentThreadId() : threadId);
		if (handle == IntPtr.Zero)
			throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
		hooks[hookId] = (handle, proc);
	}

	public void ClearTheHook(SWH_ID hookId)
	{
		if (hooks.TryGetValue(hookId, out var hook))
		{
			UnhookWindowsHookEx(hook.Handle);
			hooks.Remove(hookId);
		}
	}

	[DllImport("user32.dll", SetLastError = true)]
	private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

	[DllImport("user32.dll")]
	private static extern bool UnhookWindowsHookEx(IntPtr hhk);

	[DllImport("user32.dll")]
	private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

	[DllImport("kernel32.dll")]
	private static extern int GetCurrentThreadId();
}
