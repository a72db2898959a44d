/*
 * Finds the AutoScaleMode that really applies to a container by following Inherit up through
 * parent ContainerControls.
 */
using System.Windows.Forms;

namespace MailClient.RestoreState
{
    /// <summary>
    /// Functions missing in ContainerControl
    /// </summary>
    public static class ScaleModeExtension
    {
        /// <summary>
        /// Returns actual scale mode considering inheritance
        /// </summary>
        public static AutoScaleMode GetScaleMode(this ContainerControl c)
        {
            // Inherit without a ContainerControl parent resolves to None; e.g. a container inside
            // a plain Panel gives None.
            if (c.AutoScaleMode == AutoScaleMode.Inherit)
            {
                if (c.Parent != null)
                {
                    var pParent = c.Parent as ContainerControl;
                    if (pParent != null)
                        return pParent.GetScaleMode();
                }

                return AutoScaleMode.None;
            }

            return c.AutoScaleMode;
        }
    }
}
