namespace Xilium.CefGlue;

/// <summary>
/// Lets a resource handler resume (Continue) or abort (Cancel) a request it answered
/// asynchronously. After Dispose both calls do nothing.
/// </summary>
public sealed class CefCallback : IDisposable
{
	private ICefCallback target;

	public CefCallback(ICefCallback target)
	{
		this.target = target;
	}

	public void Continue() => target?.Continue();

	public void Cancel() => target?.Cancel();

	public void Dispose()
	{
		target = null;
	}
}
