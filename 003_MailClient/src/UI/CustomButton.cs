/*
 * Models a drawable, optionally toggleable button that is not itself a WinForms control. Its owner
 * positions it through ClientRectangle, calls Paint with a Graphics, and forwards mouse down and
 * mouse up to it. The button reports back through events: SizeChanged when Width or Height
 * changes, Invalidated when its look changes, and ToggleChanged when its toggled state flips. With
 * AutoSize on, assigning the image or the text recomputes the width from the image or from the
 * measured text, never below MinWidth.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI;

public class CustomButton
{
    public enum ButtonState
    {
        Normal,
        Highlighted,
        Pushed
    }

    public enum ButtonStyle
    {
        Text,
        Image
    }

    private int cornerRadius = 3;
    private Color background = Color.Gray;
    private ButtonStyle style = ButtonStyle.Image;
    private bool toggled;
    private bool mouseDown;
    private bool autoSize;
    private Image image;
    /// <summary>
    /// A lazily built inverted copy of image. It is cleared whenever Image is assigned, so it is
    /// rebuilt from the new picture.
    /// </summary>
    private Image invertedImage;
    private string text = string.Empty;

    private int width;

    private int height;

    private int minWidth;

    [DefaultValue(false)]
    public bool CanToggle { get; set; }

    [DefaultValue(false)]
    public bool CanUntoggle { get; set; }

    public bool AutoSize
    {
        get
        {
            return autoSize;
        }
        set
        {
            if (autoSize != value)
            {
                autoSize = value;
                // Width is recomputed whenever AutoSize changes, including when it is switched
                // off. Height is never set automatically.
                setSize();
            }
        }
    }

    [DefaultValue(true)]
    public bool Enabled { get; set; }

    public Image Image
    {
        get
        {
            return image;
        }
        set
        {
            image = value;
            invertedImage = null;
            if (AutoSize)
            {
                setSize();
            }
        }
    }

    public Size ImageSize { get; set; }

    public bool InvertImage { get; set; }

    [DefaultValue(typeof(Color), "Color.Gray")]
    public Color BackgroundColor
    {
        get
        {
            return background;
        }
        set
        {
            background = value;
            this.Invalidated?.Invoke(this, EventArgs.Empty);
        }
    }

    public ButtonStyle Style
    {
        get
        {
            return style;
        }
        set
        {
            // Changing Style neither resizes nor invalidates the button. The new style takes
            // effect at the next AutoSize width recalculation.
            style = value;
        }
    }

    [DefaultValue(3)]
    public int CornerRadius
    {
        get
        {
            return cornerRadius;
        }
        set
        {
            cornerRadius = value;
        }
    }

    public bool Toggled
    {
        get
        {
            return toggled;
        }
        set
        {
            if (toggled != value)
            {
                toggled = value;
                // Raises Invalidated before ToggleChanged. Neither event fires when the value is
                // unchanged.
                OnInvalidated();
                OnToggleChanged(EventArgs.Empty);
            }
        }
    }

    public event EventHandler SizeChanged;

    protected virtual void OnSizeChanged()
    {
        this.SizeChanged?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler Invalidated;

    protected virtual void OnInvalidated()
    {
        this.Invalidated?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler ToggleChanged;

    protected virtual void OnToggleChanged(EventArgs e)
    {
        this.ToggleChanged?.Invoke(this, e);
    }

    public CustomButton()
    {
    }

    public int Width
    {
        get
        {
            return width;
        }
        set
        {
            if (width != value)
            {
                width = value;
                OnSizeChanged();
            }
        }
    }

    public int Height
    {
        get
        {
            return height;
        }
        set
        {
            if (height != value)
            {
                height = value;
                OnSizeChanged();
            }
        }
    }

    public int MinWidth
    {
        get
        {
            return minWidth;
        }
        set
        {
            minWidth = value;
            // Raising MinWidth grows Width to match it. Lowering MinWidth leaves Width as it is.
            Width = Math.Max(minWidth, Width);
        }
    }

    public Rectangle ClientRectangle { get; set; }

    public AnchorStyles Anchor { get; set; }

    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
            if (AutoSize)
            {
                setSize();
            }
        }
    }

    public Font Font { get; set; }

    public void Paint(Graphics g)
    {
        // The pushed look is used while the button is toggled or while the mouse is held on it.
        // Highlighted is drawn only when a caller passes it explicitly.
        Paint(g, ((toggled || mouseDown) ? ButtonState.Pushed : ButtonState.Normal));
    }

    public void Paint(Graphics g, ButtonState state)
    {
        // A zero width or height paints nothing. The fill rectangle takes its position from
        // ClientRectangle but its size from Width and Height. The gradient brushes are built from
        // ClientRectangle, so it must have a non-zero size or the brush constructor throws.
        if (Width != 0 && Height != 0)
        {
            Rectangle dest = new Rectangle(ClientRectangle.Location, new Size(Width, Height));
            bool invertImage = InvertImage;
            if (state == ButtonState.Pushed)
            {
                // Because both gradient colours are equal, the pushed background is a flat fill. A
                // 13-pixel strip at the left edge is then overlaid, fading from the background
                // colour to transparent.
                using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, BackgroundColor, BackgroundColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    MailClient.Common.UI.ExtendedGraphics.FillRoundRectangle(g, brush, dest.Left, dest.Top, dest.Width, dest.Height, cornerRadius);
                }
                Rectangle rectangle = dest;
                rectangle.Width = 13;
                using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rectangle, BackgroundColor, Color.Transparent, System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
                {
                    MailClient.Common.UI.ExtendedGraphics.FillRoundRectangle(g, brush, rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height, cornerRadius);
                }
            }
            else
            {
                Color color = BackgroundColor;
                Color color2 = BackgroundColor;
                if (state == ButtonState.Highlighted)
                {
                    // On hover, both gradient ends are brightened by mixing them with the system
                    // highlight colour at a 0.3 factor.
                    color = MailClient.Common.UI.ColorMixer.Mix(color, SystemColors.ButtonHighlight, 0.3f);
                    color2 = MailClient.Common.UI.ColorMixer.Mix(color2, SystemColors.ButtonHighlight, 0.3f);
                }
                using Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, color, color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                MailClient.Common.UI.ExtendedGraphics.FillRoundRectangle(g, brush, dest.Left, dest.Top, dest.Width, dest.Height, cornerRadius);
            }
            if (image != null)
            {
                Image image = this.image;
                if (invertImage)
                {
                    if (invertedImage == null)
                    {
                        invertedImage = MailClient.Common.UI.CommonPaintUtils.MakeInvertedImage(this.image);
                    }
                    image = invertedImage;
                }
                // The image is centred using ImageSize, not the bitmap's own size, and is drawn
                // scaled to it. For example, Width 30 with ImageSize.Width 16 places the image 7
                // pixels from the left edge.
                g.DrawImage(image, ClientRectangle.X + (Width - ImageSize.Width) / 2, ClientRectangle.Y + (Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height);
            }
            else
            {
                // Text is drawn only when there is no image, whatever Style says. It is black when
                // pushed and dark grey otherwise, and is cut with an ellipsis when too wide.
                MailClient.Common.UI.TextRendererEx.DrawText(g, Text, Font, dest, ((state == ButtonState.Pushed) ? Color.Black : Color.DarkGray), TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            using Pen pen = new Pen(BackgroundColor);
            // The outline also uses the background colour, so the rounded edge is drawn over any
            // text or image that reaches it.
            MailClient.Common.UI.ExtendedGraphics.DrawRoundRectangle(g, pen, dest.Left, dest.Top, dest.Width, dest.Height, cornerRadius);
        }
    }

    public void MouseDown(MouseEventArgs e)
    {
        if (Enabled)
        {
            mouseDown = true;
            // With CanToggle only, the first press turns the button on and later presses just
            // repaint. With CanUntoggle as well, presses alternate on and off. When neither branch
            // applies, the press only triggers a repaint, because the Toggled setter already
            // invalidates when the state changes.
            if (CanToggle && !Toggled)
            {
                Toggled = !Toggled;
            }
            else if (CanUntoggle && Toggled)
            {
                Toggled = !Toggled;
            }
            else
            {
                OnInvalidated();
            }
        }
    }

    public void MouseUp(MouseEventArgs e)
    {
        // Clears the pressed state even when the button is disabled, so a release always restores
        // the normal look.
        mouseDown = false;
        OnInvalidated();
    }

    private void setSize()
    {
        if (style == ButtonStyle.Image && image != null)
        {
            Width = Math.Max(image.Width, MinWidth);
        }
        else
        {
            // Text sizing adds 6 pixels of padding to the measured text width. For example, text
            // measuring 40 pixels gives a width of 46, or MinWidth if that is larger. Image style
            // with no image also falls back to measuring the text.
            Width = Math.Max(TextRenderer.MeasureText(Text, Font).Width + 6, MinWidth);
        }
    }
}
