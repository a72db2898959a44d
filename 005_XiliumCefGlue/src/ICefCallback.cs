namespace Xilium.CefGlue;

/// <summary>
/// Receiver of an asynchronous continue or cancel.
/// </summary>
public interface ICefCallback
{
	void Continue();

	void Cancel();
}
