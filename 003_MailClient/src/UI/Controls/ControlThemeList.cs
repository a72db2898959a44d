/*
 * A card list showing the application's built-in themes as screenshot cards, two rows tall. It
 * fills itself from the theme list outside design mode and recomputes its height on load and
 * whenever it is rescaled.
 */
using System.ComponentModel;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.UI.Themes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ThemeUtils = MailClient.UI.Themes.ThemeUtils;

namespace MailClient.UI.Controls
{
    public class ControlThemeList : ControlItemCardsWithImage
    {
        [DefaultValue(typeof(Size), "160, 160")]
        public override Size CardSize
        {
            get
            {
                return base.CardSize;
            }
            set
            {
                base.CardSize = value;
            }
        }

        [DefaultValue(typeof(Size), "108, 108")]
        public override Size ImageSize { get; set; }

        public ControlThemeList()
        {
            CardSize = new(160, 160);
            ImageSize = new(108, 108);

            if (!UIUtils.DesignMode)
            {
                // Each card carries the theme screenshot, its name and its type as the image and
                // tag data.
                BindableList<ImageWithTag> items = new(ThemeUtils.GetBuiltInThemes().Select(t => new ImageWithTag(t.Screenshot, t.Name, t.Type)).ToList());
                SetItemList(items);
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!UIUtils.DesignMode)
            {
                setHeight();
            }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // The height is recomputed after scaling because it depends on scaled card sizes.
            setHeight();
        }

        private void setHeight()
        {
            // Two scaled card rows plus one scaled gap, plus padding and 2 pixels. Example at 100%
            // with a 10-pixel gap and zero padding: 160 × 2 + 10 + 0 + 2 = 332.
            Height = ScaleUtils.Scale(this, CardSize.Height) * 2 + ScaleUtils.Scale(this, CardsVerticalSpace) + Padding.Vertical + 2;
        }
    }
}
