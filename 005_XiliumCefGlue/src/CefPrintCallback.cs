namespace Xilium.CefGlue;

/// <summary>
/// Told when a print job ends.
/// </summary>
public abstract class CefPrintCallback
{
	protected abstract void OnPrintFinished(bool ok);

	internal void Finish(bool ok) => OnPrintFinished(ok);
}
