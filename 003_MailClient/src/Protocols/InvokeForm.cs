using MailClient.Common.UI;

namespace MailClient.Protocols;

/// <summary>Runs code on the UI thread, through the program's invoke form (Marshalling.InvokeForm).</summary>
public static class InvokeForm
{
	/// <summary>Whether the caller is off the UI thread (and must invoke).</summary>
	public static bool SafeInvokeRequired() => Marshalling.InvokeForm.SafeInvokeRequired();

	public static IAsyncResult SafeBeginInvoke(Action action) => Marshalling.InvokeForm.SafeBeginInvoke(action);

	public static IAsyncResult SafeBeginInvoke<T>(Func<T> func) => Marshalling.InvokeForm.SafeBeginInvoke(func);

	public static void SafeInvoke(Action action) => Marshalling.InvokeForm.SafeInvoke(action);
}
