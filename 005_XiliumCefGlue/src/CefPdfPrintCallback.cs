namespace Xilium.CefGlue;

/// <summary>
/// Told when printing to a PDF file ends.
/// </summary>
public abstract class CefPdfPrintCallback
{
	protected abstract void OnPdfPrintFinished(string path, bool ok);

	internal void Finish(string path, bool ok) => OnPdfPrintFinished(path, ok);
}
