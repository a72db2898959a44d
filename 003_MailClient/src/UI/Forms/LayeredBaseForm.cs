/*
 * Base for borderless forms that draw a shadow in a second, separate layered window placed behind
 * them. The shadow window is created with the handle and kept aligned on every move and resize. It
 * is drawn from backgroundBitmap, which subclasses rebuild by overriding updateBackgroundBitmap.
 * The form itself is not activated by mouse clicks and re-enables itself whenever it is disabled.
 */
namespace MailClient.UI.Forms;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class LayeredBaseForm : BaseThemeForm
{
    private const int WM_ENABLE = 0x000A;

    /// <summary>
    /// The separate shadow window; it stays null when AllowShadow is false or the platform is not
    /// Win32NT.
    /// </summary>
    protected LayeredForm? layeredWindow;
    protected Bitmap? backgroundBitmap;

    /// <summary>
    /// Width of the shadow margin on each side; the shadow window is this much larger than the form
    /// on all four sides.
    /// </summary>
    private int shadowSize;
    public int ShadowSize { get => this.shadowSize; set => this.shadowSize = value; }

    [DefaultValue(true)]
    public bool AllowShadow { get; set; } = true;
    public bool ShowWithoutFading { get; set; }

    public virtual bool ShowTransparentBackground => true;

    protected bool ShadowVisible => this.layeredWindow != null;

    public LayeredBaseForm()
    {
        if (!UIUtils.DesignMode)
        {
            if (ShowTransparentBackground)
            {
                // Both colours are Aqua, so the painted background becomes see-through.
                BackColor = TransparencyKey = Color.Aqua;
            }
            AllowTransparency = true;

            Text = nameof(LayeredBaseForm);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (layeredWindow != null)
                layeredWindow.Dispose();

            if (backgroundBitmap != null)
                backgroundBitmap.Dispose();
        }

        base.Dispose(disposing);
    }

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == WinApi.Win32.WM_MOUSEACTIVATE)
        {
            // MA_NOACTIVATE keeps a click from activating this form, and returning skips the
            // default handling.
            m.Result = (IntPtr)3; //MA_NOACTIVATE
            return;
        }

        if (m.Msg == WM_ENABLE)
        {
            // A WParam of zero means the window was just disabled, so it is enabled again at once.
            if (m.WParam.ToInt32() == 0)
            {
                m.Result = IntPtr.Zero;
                WinApi.Win32.EnableWindow(Handle, true);
            }
        }

        base.WndProc(ref m);
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated(e);

        if (AllowShadow && Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
            layeredWindow = new LayeredForm();
            // Passing false reuses an existing bitmap and builds one only if none exists yet.
            updateLayeredBackground(false);
        }
        if (!this.ShowWithoutFading)
        {
            try
            {
                // If setting Opacity throws Win32Exception, ShowWithoutFading is turned on so
                // later code knows the opacity step failed.
                this.Opacity = 0.05f;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                this.ShowWithoutFading = true;
            }
        }
    }

    protected override void OnLocationChanged(EventArgs e)
    {
        base.OnLocationChanged(e);
        if (layeredWindow != null)
            layeredWindow.Location = new Point(Left - shadowSize, Top - shadowSize);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        if (layeredWindow != null)
        {
            updateLayeredBackground(true);
        }
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        base.OnPaintBackground(e);
        if (UIUtils.DesignMode)
        {
            // In design mode there is no shadow window, so the shadow bitmap is drawn straight
            // onto the form, offset so its margin falls outside the client area.
            updateBackgroundBitmap();
            if (backgroundBitmap != null)
                e.Graphics.DrawImage(backgroundBitmap, -shadowSize, -shadowSize);
        }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        if (layeredWindow != null && !layeredWindow.IsDisposed)
        {
            // Only hides the shadow window; this method never shows it.
            if (!Visible)
                layeredWindow.Visible = Visible;
        }
    }

    protected void updateLayeredBackground(bool refreshBitmap)
    {
        // A zero-sized form has nothing to draw, so nothing is updated.
        if (Width == 0 || Height == 0)
            return;

        if (refreshBitmap || backgroundBitmap == null)
            updateBackgroundBitmap();

        if (backgroundBitmap != null && layeredWindow != null && !layeredWindow.IsDisposed)
        {
            // Opacity 1.0 gives alpha 255 and 0.5 gives 127, because the cast drops the fraction.
            byte alpha = (byte)(Opacity * 255);
            layeredWindow.Location = new Point(Left - shadowSize, Top - shadowSize);
            // Example: a 400x300 form at (100,100) with ShadowSize 10 gives a 420x320 shadow
            // window at (90,90).
            layeredWindow.UpdateWindow(backgroundBitmap, alpha, Width + 2 * shadowSize, Height + 2 * shadowSize, layeredWindow.Location);
        }
    }

    protected virtual void updateBackgroundBitmap()
    {
        // The base version only frees the bitmap and leaves it null, so with no override
        // updateLayeredBackground draws nothing.
        if (backgroundBitmap != null)
        {
            backgroundBitmap.Dispose();
            backgroundBitmap = null;
        }
    }

    /// <summary>
    /// Empty here; a subclass can override it.
    /// </summary>
    protected virtual void performMouseClick(Point location)
    {
    }

    protected void drawImageTiledX(Graphics gr, Image img, Rectangle rect)
    {
        Size s = img.Size;
        gr.SetClip(rect);
        // Tile count is the width divided by the image width, rounded up: a 100-wide rect with a
        // 30-wide image draws 4 tiles, and the clip cuts the last one to 10 pixels.
        for (int i = 0; i < Math.Ceiling((double)rect.Width / s.Width); i++)
        {
            gr.DrawImage(img, new Rectangle(rect.Left + i * s.Width, rect.Top, s.Width, s.Height));
        }
        gr.ResetClip();
    }

    protected void drawImageTiledY(Graphics gr, Image img, Rectangle rect)
    {
        Size s = img.Size;
        gr.SetClip(rect);
        // Same as drawImageTiledX, but the tiles run down the rect.
        for (int i = 0; i < Math.Ceiling((double)rect.Height / s.Height); i++)
        {
            gr.DrawImage(img, new Rectangle(rect.Left, rect.Top + i * s.Height, s.Width, s.Height));
        }
        gr.ResetClip();
    }
}
