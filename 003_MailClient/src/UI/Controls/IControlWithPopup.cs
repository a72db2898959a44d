/*
 * Lets a control run its popup animation. The animation can come from text, with an undo flag that
 * defaults to false, or from a full setup.
 */
using static MailClient.UI.Controls.ControlAnimatedPopUp;

namespace MailClient.UI.Controls
{
    public interface IControlWithPopup
    {
        void RunAnimation(string text, bool undo = false);

        void RunAnimation(AnimationSetup setup);
    }
}
