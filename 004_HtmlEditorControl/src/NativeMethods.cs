namespace HtmlEditorControl;

/// <summary>
/// The window messages the editor answers in its WndProc.
/// </summary>
internal static class NativeMethods
{
	public const int WM_CUT = 0x0300;
	public const int WM_COPY = 0x0301;
	public const int WM_PASTE = 0x0302;

	/// <summary>
	/// The editor's own message (WM_USER + 4) for selecting all, as the web view's editing delegate sends it.
	/// </summary>
	public const int WM_SELECTALL = 0x0404;
}
