// The rectangle of UI Automation (screen coordinates), under the name the providers use.
global using UiaRect = System.Windows.Rect;

using System.Drawing;

namespace MailClient.Common.UI.Automation;

public static class UiaRectExtensions
{
	/// <summary>
	/// The rectangle as UI Automation gives it.
	/// </summary>
	public static UiaRect ToUiaRect(this Rectangle rectangle) => new UiaRect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
}
