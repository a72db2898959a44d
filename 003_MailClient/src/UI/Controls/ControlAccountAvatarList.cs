using MailClient.Collections;
using System.ComponentModel;
using System.Linq;

namespace MailClient.UI.Controls
{
    /// <summary>
    /// Vertical list of sender avatars.
    /// </summary>
    public class ControlAccountAvatarList : ControlItemCardsWithImage
    {
        /// <summary>
        /// Gets or sets the flag whether the in-field item text should be drawn.
        /// </summary>
        [DefaultValue(false)]
        public override bool DrawItemText
        {
            get
            {
                return base.DrawItemText;
            }
            set
            {
                base.DrawItemText = value;
            }
        }

        /// <summary>
        /// Initializes a new control instance.
        /// </summary>
        public ControlAccountAvatarList()
        {
            // Avatars are shown without captions, which matches the DefaultValue(false) on the
            // override.
            this.DrawItemText = false;

            // The avatar cache is read only at run time; in the designer the list stays empty.
            if (!UIUtils.DesignMode)
            {
                // Each avatar is wrapped with an empty text and a null tag, so items carry only
                // their image.
                var items = AccountAvatarCache.AllAvatars.Select(i => 
                    new ImageWithTag(i, string.Empty, null)).ToList();

                SetItemList(new BindableList<ImageWithTag>(items));
            }
        }
    }
}
