namespace Xilium.CefGlue;

/// <summary>
/// Lets a handler that answered ContinueAsync allow or refuse the request later.
/// </summary>
public sealed class CefRequestCallback : IDisposable
{
	private Action<bool> target;

	internal CefRequestCallback(Action<bool> target)
	{
		this.target = target;
	}

	public void Continue(bool allow) => target?.Invoke(allow);

	public void Cancel() => target?.Invoke(false);

	public void Dispose()
	{
		target = null;
	}
}
