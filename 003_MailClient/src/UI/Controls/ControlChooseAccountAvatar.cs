using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// The picture of an account, as the account wizard shows it on its last page: the avatar found
/// for the account's address, the picture stored in its configuration, or one the user picks.
/// </summary>
public class ControlChooseAccountAvatar : Control
{
	private Image? image;

	/// <summary>Raised when the user has chosen another picture.</summary>
	public event EventHandler? AvatarChanged;

	public ControlChooseAccountAvatar()
	{
		SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
	}

	/// <summary>The shown picture; null shows the default avatar.</summary>
	public Image? Image
	{
		get => image;
		set
		{
			image = value;
			Invalidate();
		}
	}

	/// <summary>The address whose avatar is looked up when the user asks for it.</summary>
	public string? AvatarLookupEmail { get; set; }

	/// <summary>Shows the picture stored in the configuration, or the default one when it has none.</summary>
	public void LoadImageFromAccountConfiguration(IAccountConfigurationWithAvatar accountConfiguration)
	{
		Image = AvatarHelper.FromData(accountConfiguration.Avatar);
	}

	/// <summary>
	/// Lets the user pick a picture file for the account (the address, when given, becomes the
	/// lookup address); the choice raises <see cref="AvatarChanged"/>.
	/// </summary>
	public void LoadAvatar(string? email)
	{
		if (!string.IsNullOrEmpty(email))
		{
			AvatarLookupEmail = email;
		}

		using OpenFileDialog dialog = new()
		{
			Filter = "*.png;*.jpg;*.jpeg;*.gif;*.bmp|*.png;*.jpg;*.jpeg;*.gif;*.bmp",
			CheckFileExists = true,
			Multiselect = false
		};
		if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
		{
			return;
		}

		Image loaded;
		try
		{
			using Image fromFile = Image.FromFile(dialog.FileName);
			// A copy, so the file is not kept open while the picture is shown.
			loaded = new Bitmap(fromFile);
		}
		catch (Exception ex) when (ex is OutOfMemoryException or System.IO.IOException or ArgumentException)
		{
			MailClient.Common.UI.MessageBox.Show(ex.Message, Application.ProductName ?? string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}

		Image = loaded;
		AvatarChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>The picture to store in the account's configuration.</summary>
	public byte[]? GetAvatarData() => AvatarHelper.ToData(image);

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		Image? shown = image;
		Rectangle bounds = new(0, 0, Math.Min(Width, Height) - 1, Math.Min(Width, Height) - 1);
		e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
		e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
		using GraphicsPath circle = new();
		circle.AddEllipse(bounds);
		if (shown != null)
		{
			e.Graphics.SetClip(circle);
			e.Graphics.DrawImage(shown, bounds);
			e.Graphics.ResetClip();
		}
		else
		{
			using Brush brush = new SolidBrush(SystemColors.ControlDark);
			e.Graphics.FillPath(brush, circle);
		}
	}
}
