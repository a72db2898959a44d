namespace Xilium.CefGlue;

/// <summary>
/// Receives the edit actions ("copy", "cut", "paste") chosen from the touch bar or touch menu.
/// </summary>
public abstract class CefTouchActionHandler
{
	protected abstract void HandleAction(string action);

	internal void handleAction(string action) => HandleAction(action);
}
