using System.Drawing;

namespace MailClient.Common.UI.Forms;

/// <summary>
/// Reading touch and pen (pointer) window messages.
/// </summary>
public static class Gestures
{
	/// <summary>
	/// The screen point of a pointer message (packed in its lParam).
	/// </summary>
	public static Point GetCoordsFromPointerMessage(IntPtr lParam)
	{
		return CommonUIUtils.GetPointFromLParam(lParam);
	}
}
