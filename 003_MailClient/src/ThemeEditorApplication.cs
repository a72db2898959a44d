/*
 * Serves an API object that derives from MarshalByRefObject, so it can be called through a
 * remoting proxy. Callers can read the process id and a random per-process instance hash, ping,
 * open a new message, or restore a window. Most calls first raise the static ApiInvoke event under
 * a lock. NewMessage and Activate do nothing while Marshalling.InvokeForm is null.
 */
using System;
using System.Windows.Forms;
using ThemeEditorUIUtils = MailClient.UI.UIUtils;
using UIUtils = MailClient.Common.UI.CommonUIUtils;
using MailClient.Common.UI;
using MailClient.Interop.ThemeEditor;
using MailClient.Utils;

namespace MailClient;

public class ThemeEditorApplication : MarshalByRefObject, IThemeEditorApplication, IDisposable
{
	/// <summary>
	/// A new GUID is generated once per type load, so it distinguishes running instances.
	/// </summary>
	private static readonly string instanceHash = Guid.NewGuid().ToString();
	/// <summary>
	/// A single lock guards both subscription changes and raising, so handlers run while the lock
	/// is held.
	/// </summary>
	private static readonly object invokeLock = new object();

	public int ProcessId()
	{
		OnApiInvoke();
		return System.Diagnostics.Process.GetCurrentProcess().Id;
	}

	private static event EventHandler<EventArgs> apiInvoke;
	internal static event EventHandler<EventArgs> ApiInvoke
	{
		add
		{
			lock (invokeLock)
			{
				apiInvoke += value;
			}
		}

		remove
		{
			lock (invokeLock)
			{
				apiInvoke -= value;
			}
		}
	}

	private void OnApiInvoke()
	{
		lock (invokeLock)
		{
			apiInvoke?.Invoke(this, EventArgs.Empty);
		}
	}

	public string GetInstanceHash()
	{
		OnApiInvoke();
		return instanceHash;
	}

	public void NewMessage(string mailto)
	{
		var control = GetMainInvokeControl();
		if (control == null)
		{
			return;
		}

		// SafeInvoke runs the work against the UI control; the "mailto:" prefix is stripped, so
		// "mailto:a@b" passes "a@b".
		control.SafeInvoke(() =>
		{
			ThemeEditorUIUtils.ShowNewMessage(mailto.RemovePrefix("mailto:"), false);
		});
	}

	protected Control GetMainInvokeControl()
	{
		OnApiInvoke();
		return Marshalling.InvokeForm;
	}

	/// <summary>
	/// Unlike the other calls, this one does not raise ApiInvoke.
	/// </summary>
	public string Ping()
	{
		return "pong";
	}


	public void Activate()
	{
		if (GetMainInvokeControl() == null)
		{
			return;
		}

		// Only the first open form is restored, because the loop returns after one iteration.
		foreach (Form f in Application.OpenForms)
		{
			UIUtils.Restore(f);
			return;
		}
	}

	public void Dispose()
	{
	}
}
