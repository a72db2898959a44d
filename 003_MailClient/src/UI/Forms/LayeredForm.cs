/*
 * A borderless top-level window that draws itself from a 32-bit bitmap with per-pixel alpha
 * through UpdateLayeredWindow. It stays out of the taskbar and, through its extended styles, acts
 * as a tool window. Mouse button presses on it raise Click, and when it is activated it hands
 * activation back to the window that had it before.
 */
namespace MailClient.UI.Forms;

using System;
using System.Drawing;
using System.Windows.Forms;

public class LayeredForm : BaseForm
{
    public LayeredForm()
    {
        ShowInTaskbar = false;
        FormBorderStyle = FormBorderStyle.None;
        MinimizeBox = false;
        MaximizeBox = false;
        ControlBox = false;

        Text = nameof(LayeredForm);
    }

    public void UpdateWindow(Bitmap image, byte opacity)
    {
        // Width and height of -1 mean the whole bitmap is drawn at the current Location.
        UpdateWindow(image, opacity, -1, -1, Location);
    }

    public void UpdateWindow(Bitmap image, byte opacity, int width, int height, Point pos)
    {
        //Get DC
        IntPtr screenDC = WinApi.Win32.GetWindowDC(Handle);
        //New memory DC
        IntPtr memDC = WinApi.Win32.CreateCompatibleDC(screenDC);

        //Get hbitmap, And select it into DC
        IntPtr hbitmap = image.GetHbitmap(Color.FromArgb(0));
        // oldBits is kept so the original object can be put back into the memory DC before that DC
        // is deleted.
        IntPtr oldBits = WinApi.Win32.SelectObject(memDC, hbitmap);

        //Update window size
        Size size = new Size(0, 0);
        if (width == -1 || height == -1)
        {
            size.Width = image.Width;
            size.Height = image.Height;
        }
        else
        {
            // The size is clamped to the bitmap: a 300x200 bitmap asked for 320x220 draws 300x200.
            size.Width = Math.Min(image.Width, width);
            size.Height = Math.Min(image.Height, height);
        }

        //Setup Info
        Point sourcePoint = new Point(0, 0);
        WinApi.BLENDFUNCTION blendFunc = new WinApi.BLENDFUNCTION
        {
            BlendOp = WinApi.Win32.AC_SRC_OVER,
            SourceConstantAlpha = opacity,
            AlphaFormat = (int)WinApi.AlphaFormat.Alpha32bpp,
            BlendFlags = 0
        };

        //Update.
        WinApi.Win32.UpdateLayeredWindow(Handle, screenDC, ref pos, ref size, memDC, ref sourcePoint, 0, ref blendFunc, WinApi.BlendFlags.ULW_ALPHA);

        // Clean-up runs in reverse order: restore the old selection, delete the bitmap, delete the
        // memory DC, then release the window DC.
        WinApi.Win32.SelectObject(memDC, oldBits);
        WinApi.Win32.DeleteObject(hbitmap);
        WinApi.Win32.DeleteDC(memDC);
        WinApi.Win32.ReleaseDC(Handle, screenDC);
    }

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == WinApi.Win32.WM_SETCURSOR)
        {
            WinApi.Win32.SetCursor(WinApi.Win32.LoadCursor(IntPtr.Zero, WinApi.SystemCursor.IDC_ARROW));
            bool bMouseMessage = false;
            // The high word of LParam holds the mouse message that triggered WM_SETCURSOR, so a
            // button press can be detected here.
            switch ((int)m.LParam >> 16)
            {
                case WinApi.Win32.WM_LBUTTONDOWN:
                case WinApi.Win32.WM_RBUTTONDOWN:
                case WinApi.Win32.WM_MBUTTONDOWN:
                case WinApi.Win32.WM_XBUTTONDOWN:
                    bMouseMessage = true;
                    break;
            }

            if (bMouseMessage)
                this.OnClick(EventArgs.Empty);
        }
        else if (m.Msg == WinApi.Win32.WM_ACTIVATE)
        {
            // A nonzero low word means the window is being activated; LParam is then the window
            // that lost activation, which gets it back.
            if (((int)m.WParam & 0xFFFF) != 0)
            {
                if (m.LParam != IntPtr.Zero)
                    WinApi.Win32.SetActiveWindow(m.LParam);
                else
                    WinApi.Win32.SetActiveWindow(IntPtr.Zero);
            }
        }
        base.WndProc(ref m);
    }
    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams createParams = base.CreateParams;
            // WS_EX_LAYERED is required for UpdateLayeredWindow to work on this window.
            createParams.ExStyle = createParams.ExStyle | WinApi.Win32.WS_EX_LAYERED;
            createParams.ExStyle = createParams.ExStyle | WinApi.Win32.WS_EX_TOOLWINDOW;
            return createParams;
        }
    }
}
