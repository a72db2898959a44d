using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailClient.Common.UI.Forms;
using MailClient.UI.Categories;

namespace MailClient.Common.UI;

/// <summary>
/// Helpers for forms and controls: placing and restoring windows, DPI, clipboard, small geometry
/// and message-parameter helpers.
/// </summary>
public static class CommonUIUtils
{
	private const int CS_DROPSHADOW = 0x00020000;
	private const int GWL_EXSTYLE = -20;
	private const int WS_EX_LAYERED = 0x00080000;

	/// <summary>
	/// Managed id of the thread that runs the UI (set by Program at start).
	/// </summary>
	public static int UIThreadManagedId { get; set; }

	/// <summary>
	/// True while the code runs inside the forms designer.
	/// </summary>
	public static bool DesignMode
	{
		get
		{
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
			{
				return true;
			}
			string process = Process.GetCurrentProcess().ProcessName;
			return process.Equals("devenv", StringComparison.OrdinalIgnoreCase) || process.Equals("DesignToolsServer", StringComparison.OrdinalIgnoreCase);
		}
	}

	public static Cursor HandCursor => Cursors.Hand;

	/// <summary>
	/// Brings the form back from minimized and to the front.
	/// </summary>
	public static void Restore(this Form form)
	{
		if (form == null || form.IsDisposed)
		{
			return;
		}
		if (form.WindowState == FormWindowState.Minimized)
		{
			form.WindowState = FormWindowState.Normal;
		}
		if (!form.Visible)
		{
			form.Show();
		}
		form.BringToFront();
		form.Activate();
	}

	/// <summary>
	/// The size of a menu item image: at most 16 logical pixels high, keeping the aspect ratio.
	/// </summary>
	public static CoreGraphics.CGSize AdjustMenuItemImageSize(CoreGraphics.CGSize size)
	{
		const double maxHeight = 16;
		if (size.Height <= maxHeight || size.Height == 0)
		{
			return size;
		}
		return new CoreGraphics.CGSize(Math.Max(1, size.Width * maxHeight / size.Height), maxHeight);
	}

	/// <summary>
	/// Right-aligns the label's text in its cell (the label stops sizing itself).
	/// </summary>
	public static void AlignLabelRight(Label label)
	{
		Size size = label.Size;
		label.AutoSize = false;
		label.Size = size;
		label.Anchor |= AnchorStyles.Right;
		label.TextAlign = ContentAlignment.MiddleRight;
	}

	/// <summary>
	/// Gives the control the font and makes its children that inherited the old font use it too.
	/// </summary>
	public static void AssignFont(Control control, Font font)
	{
		Font old = control.Font;
		control.Font = font;
		foreach (Control child in control.Controls)
		{
			if (Equals(child.Font, old))
			{
				AssignFont(child, font);
			}
		}
	}

	/// <summary>
	/// Removes the items from the collection and disposes them.
	/// </summary>
	public static void ClearAndDispose(this ToolStripItemCollection items)
	{
		var list = items.Cast<ToolStripItem>().ToList();
		items.Clear();
		foreach (ToolStripItem item in list)
		{
			item.Dispose();
		}
	}

	/// <summary>
	/// On macOS a Control-click stands for the right button.
	/// </summary>
	public static MouseEventArgs CompatibleEvent(MouseEventArgs e)
	{
		if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && e.Button == MouseButtons.Left && (Control.ModifierKeys & Keys.Control) == Keys.Control)
		{
			return new MouseEventArgs(MouseButtons.Right, e.Clicks, e.X, e.Y, e.Delta);
		}
		return e;
	}

	/// <summary>
	/// A location that centres the form over its owner, kept inside the owner's screen.
	/// </summary>
	public static Point DialogPosition(Form form, IWin32Window owner)
	{
		Control ownerControl = owner != null ? Control.FromHandle(owner.Handle) : null;
		Rectangle ownerBounds = ownerControl != null
			? (ownerControl is Form ? ownerControl.Bounds : ownerControl.RectangleToScreen(ownerControl.ClientRectangle))
			: Screen.FromPoint(Cursor.Position).WorkingArea;
		return KeepOnScreen(new Rectangle(
			ownerBounds.Left + (ownerBounds.Width - form.Width) / 2,
			ownerBounds.Top + (ownerBounds.Height - form.Height) / 2,
			form.Width,
			form.Height));
	}

	/// <summary>
	/// A location that centres the form on the screen under the mouse pointer.
	/// </summary>
	public static Point DialogPositionOnScreen(Form form)
	{
		Rectangle area = Screen.FromPoint(Cursor.Position).WorkingArea;
		return KeepOnScreen(new Rectangle(
			area.Left + (area.Width - form.Width) / 2,
			area.Top + (area.Height - form.Height) / 2,
			form.Width,
			form.Height));
	}

	/// <summary>
	/// Adds the drop shadow class style to a window's creation parameters.
	/// </summary>
	public static CreateParams DropShadow(CreateParams createParams)
	{
		createParams.ClassStyle |= CS_DROPSHADOW;
		return createParams;
	}

	/// <summary>
	/// The font size for CSS, in points ("10.5pt").
	/// </summary>
	public static string FontSizeToString(Font font, CultureInfo culture)
	{
		return Math.Round(font.SizeInPoints, 2).ToString(culture) + "pt";
	}

	public static int GetCaretWidth()
	{
		return Math.Max(1, SystemInformation.CaretWidth);
	}

	/// <summary>
	/// A check box image of the given colour: a rounded box, filled when withBackground is set, and
	/// a check mark when checked.
	/// </summary>
	public static Bitmap GetCheckBoxImage(Color? color, Size size, UICheckState checkState, bool withBackground)
	{
		Color boxColor = color ?? SystemColors.ControlDark;
		var bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
		using (Graphics g = Graphics.FromImage(bitmap))
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			float pad = Math.Max(1f, size.Width / 8f);
			var box = new RectangleF(pad, pad, size.Width - 2 * pad - 1, size.Height - 2 * pad - 1);
			float radius = Math.Max(1f, box.Width / 5f);
			using (GraphicsPath path = ExtendedGraphics.GetRoundedRect(box, radius))
			{
				if (withBackground)
				{
					using (var brush = new SolidBrush(boxColor))
					{
						g.FillPath(brush, path);
					}
				}
				using (var pen = new Pen(boxColor, Math.Max(1f, size.Width / 16f)))
				{
					g.DrawPath(pen, path);
				}
			}
			if (checkState == UICheckState.Checked)
			{
				Color markColor = withBackground ? (boxColor.IsDarkColor() ? Color.White : Color.Black) : boxColor;
				using (var pen = new Pen(markColor, Math.Max(1.5f, size.Width / 8f)))
				{
					pen.StartCap = pen.EndCap = LineCap.Round;
					g.DrawLines(pen, new[]
					{
						new PointF(box.Left + box.Width * 0.22f, box.Top + box.Height * 0.52f),
						new PointF(box.Left + box.Width * 0.42f, box.Top + box.Height * 0.72f),
						new PointF(box.Left + box.Width * 0.78f, box.Top + box.Height * 0.30f),
					});
				}
			}
		}
		return bitmap;
	}

	/// <summary>
	/// The language id (LANGID) of the current keyboard layout.
	/// </summary>
	public static short GetCurrentInputLanguage(int threadId = 0)
	{
		InputLanguage language = InputLanguage.CurrentInputLanguage;
		int lcid = language?.Culture?.LCID ?? CultureInfo.CurrentCulture.LCID;
		return unchecked((short)(lcid & 0xFFFF));
	}

	/// <summary>
	/// The DPI the control is shown at.
	/// </summary>
	public static int GetDeviceDpi(this Control control)
	{
		Form form = control?.FindForm();
		if (form is DPIScalableForm scalable)
		{
			return scalable.CurrentDpi;
		}
		return (int)Math.Round(96 * ScaleUtils.OSScaleFactor.Width);
	}

	/// <summary>
	/// Picks the text for the running system: the first entry whose platform matches, else the
	/// first entry without a platform.
	/// </summary>
	public static string GetMessageByOS(params (OSPlatform? Platform, string Message)[] messages)
	{
		foreach (var entry in messages)
		{
			if (entry.Platform.HasValue && RuntimeInformation.IsOSPlatform(entry.Platform.Value))
			{
				return entry.Message;
			}
		}
		foreach (var entry in messages)
		{
			if (!entry.Platform.HasValue)
			{
				return entry.Message;
			}
		}
		return messages.Length > 0 ? messages[0].Message : string.Empty;
	}

	/// <summary>
	/// For a line of text in the font: the size of an icon that fits it (Item1) and the top offset
	/// that centres such an icon on the line (Item2).
	/// </summary>
	public static Tuple<float, float> GetOffsets(Font font)
	{
		float lineHeight = font.GetHeight();
		float iconSize = (float)Math.Round(font.SizeInPoints * 96f / 72f);
		return Tuple.Create(iconSize, Math.Max(0f, (lineHeight - iconSize) / 2f));
	}

	/// <summary>
	/// The (signed) point packed in a message's lParam.
	/// </summary>
	public static Point GetPointFromLParam(this IntPtr lParam)
	{
		return new Point(SignedLoWord(lParam), SignedHiWord(lParam));
	}

	/// <summary>
	/// An image size for drawing on the graphics: the size in device pixels of its resolution.
	/// </summary>
	public static Size GetSuitableImageSize(Graphics graphics, Size size)
	{
		float factor = graphics.DpiX / 96f;
		if (factor <= 1f)
		{
			return size;
		}
		return new Size((int)Math.Round(size.Width * factor), (int)Math.Round(size.Height * factor));
	}

	/// <summary>
	/// The part of a drop-down menu where item texts are drawn (right of the image margin).
	/// </summary>
	public static Rectangle GetTextRectangle(ToolStripDropDownMenu menu)
	{
		Rectangle display = menu.DisplayRectangle;
		int left = display.Left;
		if (menu.ShowImageMargin || menu.ShowCheckMargin)
		{
			int margins = (menu.ShowImageMargin ? 1 : 0) + (menu.ShowCheckMargin ? 1 : 0);
			left += margins * (menu.ImageScalingSize.Width + 8);
		}
		return Rectangle.FromLTRB(left, display.Top, display.Right, display.Bottom);
	}

	public static Rectangle Inset(this Rectangle rectangle, Padding padding)
	{
		return Inset(rectangle, padding.Left, padding.Top, padding.Right, padding.Bottom);
	}

	public static Rectangle Inset(this Rectangle rectangle, int left, int top, int right, int bottom)
	{
		return Rectangle.FromLTRB(rectangle.Left + left, rectangle.Top + top, rectangle.Right - right, rectangle.Bottom - bottom);
	}

	/// <summary>
	/// Whether a text edit control of the form has the focus, with its whole text and selection.
	/// </summary>
	public static bool IsEditControlFocused(Form form, out Control? focusedControl, out string docText, out string selectedText)
	{
		focusedControl = GetFocusedControl(form);
		docText = string.Empty;
		selectedText = string.Empty;
		switch (focusedControl)
		{
			case TextBoxBase textBox:
				docText = textBox.Text;
				selectedText = textBox.SelectedText;
				return true;
			case ComboBox comboBox when comboBox.DropDownStyle != ComboBoxStyle.DropDownList:
				docText = comboBox.Text;
				selectedText = comboBox.SelectedText;
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// The first control of the type among the control's descendants (depth first), or null.
	/// </summary>
	public static T GetUserControlOfType<T>(this Control parent) where T : Control
	{
		foreach (Control child in parent.Controls)
		{
			if (child is T match)
			{
				return match;
			}
			T found = GetUserControlOfType<T>(child);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Whether the user can type into the control.
	/// </summary>
	public static bool IsEditableEx(this Control control)
	{
		switch (control)
		{
			case TextBoxBase textBox:
				return !textBox.ReadOnly && textBox.Enabled;
			case ComboBox comboBox:
				return comboBox.DropDownStyle != ComboBoxStyle.DropDownList && comboBox.Enabled;
			case NumericUpDown upDown:
				return !upDown.ReadOnly && upDown.Enabled;
			case DateTimePicker picker:
				return picker.Enabled;
			default:
				return false;
		}
	}

	/// <summary>
	/// Whether the screen point lies on a context menu that is open.
	/// </summary>
	public static bool IsInContextMenu(Point screenPoint)
	{
		foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
		{
			if (IsInContextMenu(form, screenPoint))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Whether the session's screen is locked (as the login manager reports it).
	/// </summary>
	public static bool IsLockScreenVisible()
	{
		string session = Environment.GetEnvironmentVariable("XDG_SESSION_ID");
		if (string.IsNullOrEmpty(session))
		{
			return false;
		}
		try
		{
			var info = new ProcessStartInfo("loginctl", "show-session " + session + " --property=LockedHint --value")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				CreateNoWindow = true,
			};
			using (Process process = Process.Start(info))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit(2000);
				return output.Trim().Equals("yes", StringComparison.OrdinalIgnoreCase);
			}
		}
		catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException)
		{
			return false;
		}
	}

	/// <summary>
	/// Whether the mouse pointer is over the control's form and no other open form covers it there.
	/// </summary>
	public static bool IsThisFormUnderMousePointer(Control control)
	{
		Form form = control?.FindForm();
		if (form == null || !form.Visible)
		{
			return false;
		}
		Point position = Cursor.Position;
		if (!form.Bounds.Contains(position))
		{
			return false;
		}
		Form active = Form.ActiveForm;
		return active == null || active == form || !active.Visible || !active.Bounds.Contains(position);
	}

	public static Rectangle Move(Rectangle rectangle, int dx, int dy)
	{
		rectangle.Offset(dx, dy);
		return rectangle;
	}

	public static Size Mul(this Size size, float factor)
	{
		return new Size((int)Math.Round(size.Width * factor), (int)Math.Round(size.Height * factor));
	}

	/// <summary>
	/// Scales a control created after its form was scaled to the DPI of its parent.
	/// </summary>
	public static void ScaleNewlyCreatedControl(Control control)
	{
		SizeF factor = ScaleUtils.GetScaleFactor(control.Parent ?? control);
		if (Math.Abs(factor.Width - 1f) > 0.001f || Math.Abs(factor.Height - 1f) > 0.001f)
		{
			control.Scale(factor);
		}
	}

	/// <summary>
	/// Makes the child window a layered window (Windows only; other systems compose all windows).
	/// </summary>
	public static void SetLayered(Control control, bool layered)
	{
		if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows) || !control.IsHandleCreated)
		{
			return;
		}
		int style = GetWindowLong(control.Handle, GWL_EXSTYLE);
		style = layered ? style | WS_EX_LAYERED : style & ~WS_EX_LAYERED;
		SetWindowLong(control.Handle, GWL_EXSTYLE, style);
	}

	/// <summary>
	/// Clips the form to a rectangle with rounded corners, also after it is resized.
	/// </summary>
	public static void SetRoundedCorners(Form form, int radius)
	{
		void apply()
		{
			int scaled = ScaleUtils.Scale(form, radius);
			using (GraphicsPath path = ExtendedGraphics.GetRoundedRect(new RectangleF(0, 0, form.Width, form.Height), scaled))
			{
				Region old = form.Region;
				form.Region = new Region(path);
				old?.Dispose();
			}
		}
		apply();
		form.SizeChanged += (sender, e) => apply();
	}

	/// <summary>
	/// Puts the text on the clipboard (an empty text clears it).
	/// </summary>
	public static void SetTextToClipboard(string text)
	{
		for (int attempt = 0; attempt < 5; attempt++)
		{
			try
			{
				if (string.IsNullOrEmpty(text))
				{
					Clipboard.Clear();
				}
				else
				{
					Clipboard.SetText(text);
				}
				return;
			}
			catch (ExternalException)
			{
				// The clipboard is busy; try again shortly.
				Thread.Sleep(50);
			}
		}
	}

	/// <summary>
	/// Lets the user pick a colour; the colour is updated only when the dialog returns OK.
	/// </summary>
	public static DialogResult ShowColorDialog(IWin32Window owner, ref Color color)
	{
		using (var dialog = new ColorDialog { Color = color, FullOpen = true, AnyColor = true })
		{
			DialogResult result = dialog.ShowDialog(owner);
			if (result == DialogResult.OK)
			{
				color = dialog.Color;
			}
			return result;
		}
	}

	public static int SignedHiWord(IntPtr value)
	{
		return unchecked((short)((long)value >> 16));
	}

	public static int SignedLoWord(IntPtr value)
	{
		return unchecked((short)(long)value);
	}

	/// <summary>
	/// The point moved by the other point's coordinates (e.g. a point of a cell made a point of
	/// the grid by adding the cell's location).
	/// </summary>
	public static Point Add(this Point point, Point offset)
	{
		return new Point(point.X + offset.X, point.Y + offset.Y);
	}

	public static Rectangle ToRectangle(RectangleF rectangle)
	{
		return Rectangle.Truncate(rectangle);
	}

	private static Point KeepOnScreen(Rectangle bounds)
	{
		Rectangle area = Screen.FromRectangle(bounds).WorkingArea;
		int x = Math.Max(area.Left, Math.Min(bounds.Left, area.Right - bounds.Width));
		int y = Math.Max(area.Top, Math.Min(bounds.Top, area.Bottom - bounds.Height));
		return new Point(x, y);
	}

	private static Control GetFocusedControl(Form form)
	{
		Control control = form?.ActiveControl;
		while (control is ContainerControl container && container.ActiveControl != null)
		{
			control = container.ActiveControl;
		}
		return control;
	}

	private static bool IsInContextMenu(Control control, Point screenPoint)
	{
		ContextMenuStrip menu = control.ContextMenuStrip;
		if (menu != null && menu.Visible && menu.Bounds.Contains(screenPoint))
		{
			return true;
		}
		foreach (Control child in control.Controls)
		{
			if (IsInContextMenu(child, screenPoint))
			{
				return true;
			}
		}
		return false;
	}

	[DllImport("user32.dll")]
	private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

	[DllImport("user32.dll")]
	private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

	/// <summary>
	/// The unit font sizes are shown and entered in: on macOS the sizes of the system's font panels,
	/// which the web view takes as CSS pixels; elsewhere points.
	/// </summary>
	public static MailClient.HtmlOperations.GraphicsUnit UIFontUnit
		=> System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX) ? MailClient.HtmlOperations.GraphicsUnit.Pixel : MailClient.HtmlOperations.GraphicsUnit.Point;
}
