/*
 * Turns mouse-wheel input into whole zoom steps: deltas are summed while wheel events keep
 * arriving less than a second apart, and once the sum passes ±20 one step of +1 or -1 goes to the
 * callback and the sum restarts.
 */
using System.Windows.Forms;

namespace MailClient.UI.Controls.Calendar.InputHandler;

internal class ZoomHandler
{
    public delegate void ZoomDelegate(int steps);

    private DateTime mouseWheelBegin = DateTime.MinValue;
    private int mouseWheelTotal;
    private int mouseWheelZoomThreshold = 20;
    private ZoomDelegate zoomDelegate;

    public ZoomHandler(ZoomDelegate zoomDelegate)
    {
        this.zoomDelegate = zoomDelegate;
    }

    public virtual void MouseWheel(object sender, MouseEventArgs e)
    {
        DateTime now = DateTime.Now;
        if (now - mouseWheelBegin >= TimeSpan.FromSeconds(1.0))
        {
            mouseWheelTotal = e.Delta;
        }
        mouseWheelTotal += e.Delta;
        // Example: after a pause a delta of 120 makes the total 240, which is above 20, so the
        // step is +1.
        int zoomSteps = ((mouseWheelTotal > mouseWheelZoomThreshold) ? 1 : ((mouseWheelTotal >= -mouseWheelZoomThreshold) ? 0 : (-1)));
        if (zoomSteps != 0)
        {
            zoomDelegate(zoomSteps);
            mouseWheelTotal = 0;
            if (e is HandledMouseEventArgs handledMouseEventArgs)
            {
                handledMouseEventArgs.Handled = true;
            }
        }
        mouseWheelBegin = now;
    }
}
