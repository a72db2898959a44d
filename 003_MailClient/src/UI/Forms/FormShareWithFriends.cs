using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.Windows.Forms;
using MailClient.Common.UI;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks the user to recommend the application: a picture on top, a short text and the ways to
/// pass the web site on (e-mail, social networks, copying the link). It is opened from the Help
/// menu (<see cref="ShowForm"/>) or offered once by the update check, which first loads the
/// picture (<see cref="LoadBackgroundAsync"/>) and shows the window when
/// <see cref="BackgroundLoaded"/> reports success.
/// </summary>
public class FormShareWithFriends : Form
{
	private const int PictureHeight = 150;

	private readonly bool openedByUser;
	private readonly PictureBox pictureBackground;
	private readonly Label labelCopied;
	private Bitmap? background;

	/// <param name="openedByUser">
	/// True when the user opened the window; false when it is offered by the application, which
	/// then also offers to close it with "Not now".
	/// </param>
	public FormShareWithFriends(bool openedByUser)
	{
		this.openedByUser = openedByUser;

		Text = "Share " + BrandingUtils.BrandName + " with friends";
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(480, 360);

		pictureBackground = new PictureBox { Dock = DockStyle.Top, Height = PictureHeight, SizeMode = PictureBoxSizeMode.StretchImage };

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(16, 10, 16, 10) };
		layout.Controls.Add(new Label
		{
			AutoSize = true,
			MaximumSize = new Size(440, 0),
			Font = new Font(Font.FontFamily, Font.Size * 1.3f, FontStyle.Bold),
			Text = "Enjoying " + BrandingUtils.BrandName + "?",
		});
		layout.Controls.Add(new Label
		{
			AutoSize = true,
			MaximumSize = new Size(440, 0),
			Margin = new Padding(3, 6, 3, 10),
			Text = "Tell your friends and colleagues about it. Choose how you want to share the link to " + ShareUrl + ":",
		});

		var shareButtons = new FlowLayoutPanel { AutoSize = true, WrapContents = true, Dock = DockStyle.Fill };
		shareButtons.Controls.Add(CreateShareButton("E-mail", ShareByEmail));
		shareButtons.Controls.Add(CreateShareButton("Facebook", () => UIUtils.OpenUrl("https://www.facebook.com/sharer/sharer.php?u=" + WebUtility.UrlEncode(ShareUrl))));
		shareButtons.Controls.Add(CreateShareButton("X", () => UIUtils.OpenUrl("https://twitter.com/intent/tweet?text=" + WebUtility.UrlEncode(ShareText) + "&url=" + WebUtility.UrlEncode(ShareUrl))));
		shareButtons.Controls.Add(CreateShareButton("LinkedIn", () => UIUtils.OpenUrl("https://www.linkedin.com/sharing/share-offsite/?url=" + WebUtility.UrlEncode(ShareUrl))));
		shareButtons.Controls.Add(CreateShareButton("Copy link", CopyLink));
		layout.Controls.Add(shareButtons);

		labelCopied = new Label { AutoSize = true, ForeColor = SystemColors.GrayText, Text = "The link was copied to the clipboard.", Visible = false };
		layout.Controls.Add(labelCopied);

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(10) };
		var close = new Button { Text = openedByUser ? "Close" : "Not now", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(90, 0) };
		buttons.Controls.Add(close);

		Controls.Add(layout);
		Controls.Add(buttons);
		Controls.Add(pictureBackground);
		CancelButton = close;
	}

	/// <summary>The picture of the window was prepared (or could not be).</summary>
	public event EventHandler<ShareWithFriendsLoadedEventArgs>? BackgroundLoaded;

	/// <summary>The address recommended.</summary>
	public static string ShareUrl => BrandingUtils.WebSite;

	private static string ShareText => "I use " + BrandingUtils.BrandName + " for my e-mail, calendar and contacts. Give it a try:";

	/// <summary>Whether the user opened the window (rather than the application offering it).</summary>
	public bool OpenedByUser => openedByUser;

	/// <summary>Opens the window from the menu, owned by the active main window.</summary>
	public static void ShowForm()
	{
		using var form = new FormShareWithFriends(true);
		form.LoadBackgroundAsync();
		form.ShowDialog(UIUtils.FindTopLevelForm());
	}

	/// <summary>
	/// Prepares the picture on top of the window and raises <see cref="BackgroundLoaded"/>. The
	/// picture is drawn locally, so the task is complete (and the event raised) when this returns.
	/// </summary>
	public Task LoadBackgroundAsync()
	{
		bool success;
		try
		{
			if (background == null)
			{
				background = DrawBackground(ClientSize.Width, PictureHeight);
				pictureBackground.Image = background;
			}
			success = true;
		}
		catch (Exception)
		{
			success = false;
		}
		OnBackgroundLoaded(new ShareWithFriendsLoadedEventArgs(success));
		return Task.CompletedTask;
	}

	protected virtual void OnBackgroundLoaded(ShareWithFriendsLoadedEventArgs e)
	{
		BackgroundLoaded?.Invoke(this, e);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			pictureBackground.Image = null;
			background?.Dispose();
			background = null;
		}
		base.Dispose(disposing);
	}

	private static Button CreateShareButton(string text, Action action)
	{
		var button = new Button { Text = text, AutoSize = true, MinimumSize = new Size(80, 30) };
		button.Click += (s, e) => action();
		return button;
	}

	private void ShareByEmail()
	{
		string body = "<p>" + WebUtility.HtmlEncode(ShareText) + " <a href=\"" + WebUtility.HtmlEncode(ShareUrl) + "\">" + WebUtility.HtmlEncode(ShareUrl) + "</a></p>";
		var compose = formSendMail.CreateNew(Enumerable.Empty<MailClient.Mail.MailAddress>(), BrandingUtils.BrandName, body);
		compose.Show();
	}

	private void CopyLink()
	{
		try
		{
			Clipboard.SetText(ShareUrl);
			labelCopied.Visible = true;
		}
		catch (System.Runtime.InteropServices.ExternalException)
		{
			// The clipboard is held by another application; the user can try again.
		}
	}

	/// <summary>A soft gradient with the application's share symbol and name.</summary>
	private static Bitmap DrawBackground(int width, int height)
	{
		var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));
		using var g = Graphics.FromImage(bitmap);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
		var rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
		using (var brush = new LinearGradientBrush(rect, Color.FromArgb(0x1c, 0x45, 0x87), Color.FromArgb(0x4a, 0x86, 0xe8), LinearGradientMode.ForwardDiagonal))
			g.FillRectangle(brush, rect);

		// A few translucent circles give the picture some depth.
		using (var circle = new SolidBrush(Color.FromArgb(28, Color.White)))
		{
			g.FillEllipse(circle, width - 160, -60, 220, 220);
			g.FillEllipse(circle, -50, height - 70, 160, 160);
		}

		Image? icon = null;
		try
		{
			icon = MailClient.Common.UI.Controls.ImageListImages.GetImage(MultiResImageResources.Share, new Size(64, 64));
		}
		catch (Exception)
		{
			// Without the symbol only the name is drawn.
		}
		int textLeft = 24;
		if (icon != null)
		{
			g.DrawImage(icon, new Rectangle(24, (height - 64) / 2, 64, 64));
			textLeft = 24 + 64 + 16;
		}
		using var font = new Font(SystemFonts.MessageBoxFont!.FontFamily, 20f, FontStyle.Bold);
		using var textBrush = new SolidBrush(Color.White);
		var format = new StringFormat { LineAlignment = StringAlignment.Center };
		g.DrawString(BrandingUtils.BrandName, font, textBrush, new RectangleF(textLeft, 0, width - textLeft - 10, height), format);
		return bitmap;
	}
}
