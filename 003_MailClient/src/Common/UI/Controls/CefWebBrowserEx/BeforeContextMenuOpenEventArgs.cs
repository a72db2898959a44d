using System.ComponentModel;
using System.Drawing;
using Xilium.CefGlue;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A context menu about to open at Point (client coordinates) on what Params describes.
/// </summary>
public class BeforeContextMenuOpenEventArgs : CancelEventArgs
{
	public BeforeContextMenuOpenEventArgs(CefContextMenuParams parameters, Point point)
	{
		Params = parameters;
		Point = point;
	}

	public CefContextMenuParams Params { get; }

	public Point Point { get; }
}
