using System.Windows.Forms;

namespace MailClient.Common.UI;

/// <summary>
/// Runs work on the UI thread of a control. The "safe" calls skip the work instead of throwing
/// when the control is gone (disposed or without a window handle) or the application is shutting
/// down.
/// </summary>
public static class Marshalling
{
	/// <summary>
	/// A hidden form created on the UI thread by Initialize, used to reach that thread from code
	/// that has no control of its own.
	/// </summary>
	public static Form InvokeForm { get; private set; }

	/// <summary>
	/// Set when the application starts to shut down; queued work is then dropped.
	/// </summary>
	public static bool ShuttingDown { get; set; }

	/// <summary>
	/// Creates InvokeForm and its window handle; must be called on the UI thread.
	/// </summary>
	public static void Initialize()
	{
		if (InvokeForm != null && !InvokeForm.IsDisposed)
		{
			return;
		}
		var form = new Form
		{
			ShowInTaskbar = false,
			FormBorderStyle = FormBorderStyle.None,
			StartPosition = FormStartPosition.Manual,
			Size = new System.Drawing.Size(1, 1),
			Text = string.Empty,
		};
		form.CreateControl();
		IntPtr handle = form.Handle;
		InvokeForm = form;
	}

	/// <summary>
	/// True when the caller is not on the control's UI thread. Before the control has a handle
	/// the thread is compared with the application's UI thread.
	/// </summary>
	public static bool SafeInvokeRequired(this Control control)
	{
		if (control != null && !control.IsDisposed && control.IsHandleCreated)
		{
			return control.InvokeRequired;
		}
		return CommonUIUtils.UIThreadManagedId != 0 && Thread.CurrentThread.ManagedThreadId != CommonUIUtils.UIThreadManagedId;
	}

	/// <summary>
	/// Queues the action on the control's UI thread; returns null when it was dropped.
	/// </summary>
	public static IAsyncResult SafeBeginInvoke(this Control control, Action action)
	{
		if (ShuttingDown)
		{
			return null;
		}
		return SafeBeginInvokeNoCheck(control, action);
	}

	public static IAsyncResult SafeBeginInvoke<T>(this Control control, Func<T> func)
	{
		if (ShuttingDown || !CanInvoke(control))
		{
			return null;
		}
		try
		{
			return control.BeginInvoke(func);
		}
		catch (Exception ex) when (ex is ObjectDisposedException || ex is InvalidOperationException)
		{
			return null;
		}
	}

	/// <summary>
	/// Queues the action like SafeBeginInvoke, also while the application is shutting down.
	/// </summary>
	public static IAsyncResult SafeBeginInvokeNoCheck(this Control control, Action action)
	{
		if (!CanInvoke(control))
		{
			return null;
		}
		try
		{
			return control.BeginInvoke(action);
		}
		catch (Exception ex) when (ex is ObjectDisposedException || ex is InvalidOperationException)
		{
			return null;
		}
	}

	/// <summary>
	/// Runs the action on the control's UI thread and waits for it; on that thread it runs at once.
	/// </summary>
	public static void SafeInvoke(this Control control, Action action)
	{
		SafeInvoke(control, action, CancellationToken.None);
	}

	/// <summary>
	/// Like SafeInvoke, but stops waiting when the token is cancelled (the action may still run).
	/// </summary>
	public static void SafeInvoke(this Control control, Action action, CancellationToken cancellationToken)
	{
		if (!SafeInvokeRequired(control))
		{
			action();
			return;
		}
		IAsyncResult result = SafeBeginInvokeNoCheck(control, action);
		if (result == null)
		{
			return;
		}
		if (WaitHandle.WaitAny(new[] { result.AsyncWaitHandle, cancellationToken.WaitHandle }) == 0)
		{
			try
			{
				control.EndInvoke(result);
			}
			catch (ObjectDisposedException)
			{
			}
		}
	}

	/// <summary>
	/// Runs the function on the control's UI thread and returns its result, or the default value
	/// when the control is gone.
	/// </summary>
	public static T SafeInvoke<T>(this Control control, Func<T> func)
	{
		if (!SafeInvokeRequired(control))
		{
			return func();
		}
		if (!CanInvoke(control))
		{
			return default;
		}
		try
		{
			return (T)control.Invoke(func);
		}
		catch (Exception ex) when (ex is ObjectDisposedException || ex is InvalidOperationException)
		{
			return default;
		}
	}

	/// <summary>
	/// Queues the action on the control's UI thread; the task completes after it ran (or at once
	/// when it was dropped).
	/// </summary>
	public static Task SafeInvokeAsync(this Control control, Action action)
	{
		var completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
		IAsyncResult queued = SafeBeginInvokeNoCheck(control, () =>
		{
			try
			{
				action();
				completion.TrySetResult(true);
			}
			catch (Exception ex)
			{
				completion.TrySetException(ex);
			}
		});
		if (queued == null)
		{
			completion.TrySetResult(false);
		}
		return completion.Task;
	}

	/// <summary>
	/// Queues the function on the control's UI thread; the task completes with its result after
	/// it ran (with the default when it was dropped).
	/// </summary>
	public static Task<T> SafeInvokeAsync<T>(this Control control, Func<T> func)
	{
		var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
		IAsyncResult queued = SafeBeginInvokeNoCheck(control, () =>
		{
			try
			{
				completion.TrySetResult(func());
			}
			catch (Exception ex)
			{
				completion.TrySetException(ex);
			}
		});
		if (queued == null)
		{
			completion.TrySetResult(default!);
		}
		return completion.Task;
	}

	private static bool CanInvoke(Control control)
	{
		return control != null && !control.IsDisposed && !control.Disposing && control.IsHandleCreated;
	}
}
