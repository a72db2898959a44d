namespace Xilium.CefGlue;

/// <summary>
/// Reads and writes the named properties of a script object.
/// </summary>
public abstract class CefV8Accessor
{
	protected abstract bool Get(string name, CefV8Value obj, out CefV8Value returnValue, out string exception);

	protected abstract bool Set(string name, CefV8Value obj, CefV8Value value, out string exception);

	internal bool get(string name, CefV8Value obj, out CefV8Value returnValue, out string exception) => Get(name, obj, out returnValue, out exception);

	internal bool set(string name, CefV8Value obj, CefV8Value value, out string exception) => Set(name, obj, value, out exception);
}
