namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// The calendar views' wheel zoom: the handler of InputHandler under the name the views use.
/// </summary>
internal class ZoomHandler : InputHandler.ZoomHandler
{
	public ZoomHandler(ZoomDelegate zoomDelegate)
		: base(zoomDelegate)
	{
	}
}
