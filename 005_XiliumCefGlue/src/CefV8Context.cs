using WebKit;

namespace Xilium.CefGlue;

/// <summary>
/// The script context of a frame: its global (window) object and script evaluation there.
/// </summary>
public sealed class CefV8Context : IDisposable
{
	private CefFrame frame;

	internal CefV8Context(CefFrame frame)
	{
		this.frame = frame;
	}

	public bool IsValid => frame?.IsValid == true;

	public CefFrame GetFrame() => frame;

	public CefBrowser GetBrowser() => frame?.Browser;

	public CefV8Value GetGlobal()
	{
		var window = frame?.NativeFrame?.WindowObject;
		return window == null ? CefV8Value.CreateUndefined() : CefV8Value.FromNSObject(window, window);
	}

	/// <summary>
	/// Runs the code in the frame's window and gives its value (undefined when nothing comes
	/// back). A script error is returned as the exception text with false.
	/// </summary>
	public bool TryEval(string code, out CefV8Value returnValue, out string exception)
	{
		exception = null;
		try
		{
			var window = frame?.NativeFrame?.WindowObject;
			returnValue = CefV8Value.FromNSObject(window, frame?.EvaluateScript(code));
			return true;
		}
		catch (Exception ex)
		{
			exception = ex.Message;
			returnValue = CefV8Value.CreateUndefined();
			return false;
		}
	}

	public void Dispose()
	{
		frame = null;
	}
}
