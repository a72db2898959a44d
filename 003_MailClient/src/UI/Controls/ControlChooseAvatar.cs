using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// The picture of a contact: shown in a circle; a click (or <see cref="LoadAvatar"/>) asks for a
/// picture file, and a picture dropped on it is taken as well.
/// </summary>
public class ControlChooseAvatar : System.Windows.Forms.Control
{
	private Image? image;

	public ControlChooseAvatar()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
		Cursor = Cursors.Hand;
		AllowDrop = true;
	}

	/// <summary>
	/// The picture shown; null shows the empty frame. Setting it does not raise
	/// <see cref="AvatarChanged"/> (that is for changes the user makes).
	/// </summary>
	public Image? Image
	{
		get => image;
		set
		{
			image = value;
			Invalidate();
		}
	}

	/// <summary>Raised when the user chose another picture.</summary>
	public event EventHandler? AvatarChanged;

	/// <summary>
	/// Asks for a picture file and shows it; <see cref="AvatarChanged"/> is raised when one was
	/// chosen.
	/// </summary>
	public void LoadAvatar()
	{
		if (UIUtils.ShowChooseImageDialog(out string file, true) != DialogResult.OK || string.IsNullOrEmpty(file))
			return;

		Image loaded;
		try
		{
			using (var fromFile = Image.FromFile(file))
				loaded = new Bitmap(fromFile);
		}
		catch (Exception ex) when (ex is OutOfMemoryException or IOException or ArgumentException)
		{
			// Not a picture the system can read.
			MailClient.Common.UI.MessageBox.Show(FindForm(), ex.Message, MailClient.Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}

		SetAvatarByUser(loaded);
	}

	private void SetAvatarByUser(Image newImage)
	{
		Image = newImage;
		AvatarChanged?.Invoke(this, EventArgs.Empty);
	}

	protected override void OnMouseClick(MouseEventArgs e)
	{
		base.OnMouseClick(e);
		if (e.Button == MouseButtons.Left)
			LoadAvatar();
	}

	protected override void OnDragEnter(DragEventArgs e)
	{
		base.OnDragEnter(e);
		if (e.Data != null && UIUtils.GetImageFromDataObject(e.Data) != null)
			e.Effect = DragDropEffects.Copy;
	}

	protected override void OnDragDrop(DragEventArgs e)
	{
		base.OnDragDrop(e);
		if (e.Data != null && UIUtils.GetImageFromDataObject(e.Data) is Image dropped)
			SetAvatarByUser(new Bitmap(dropped));
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		var g = e.Graphics;
		g.SmoothingMode = SmoothingMode.AntiAlias;
		int side = Math.Max(0, Math.Min(ClientSize.Width, ClientSize.Height) - 1);
		var circle = new Rectangle((ClientSize.Width - side) / 2, (ClientSize.Height - side) / 2, side, side);

		using (var path = new GraphicsPath())
		{
			path.AddEllipse(circle);
			if (image != null)
			{
				var state = g.Save();
				g.SetClip(path);
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				// The picture fills the circle, cut to a square from its middle.
				int crop = Math.Min(image.Width, image.Height);
				var source = new Rectangle((image.Width - crop) / 2, (image.Height - crop) / 2, crop, crop);
				g.DrawImage(image, circle, source, GraphicsUnit.Pixel);
				g.Restore(state);
			}
			else
			{
				using var brush = new SolidBrush(Color.FromArgb(40, ForeColor));
				g.FillPath(brush, path);
			}
			using var pen = new Pen(Color.FromArgb(90, ForeColor));
			g.DrawPath(pen, path);
		}
	}
}
