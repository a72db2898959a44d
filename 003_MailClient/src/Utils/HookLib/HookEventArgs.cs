namespace MailClient.Utils.HookLib;

/// <summary>One call of a message hook: the hook code and its parameters.</summary>
public class HookEventArgs : EventArgs
{
	public HookEventArgs(int code, IntPtr wParam, IntPtr lParam)
	{
		Code = code;
		this.wParam = wParam;
		this.lParam = lParam;
	}

	public int Code { get; }

	public IntPtr wParam { get; }

	/// <summary>Points to the CWPSTRUCT or CWPRETSTRUCT of the message.</summary>
	public IntPtr lParam { get; }
}
