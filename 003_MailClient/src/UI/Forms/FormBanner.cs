using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI.Controls.CefWebBrowserEx;

namespace MailClient.UI.Forms;

/// <summary>
/// Shows an announcement sent by the update server: an HTML page of the given size. Links in it
/// open in the user's web browser; the window itself only shows the page.
/// </summary>
public class FormBanner : Form
{
	private readonly CefWebBrowserEx webBrowser;
	private readonly string html;
	private bool loaded;

	/// <param name="html">The page to show.</param>
	/// <param name="width">The width of the page in pixels (at 96 DPI).</param>
	/// <param name="height">The height of the page in pixels (at 96 DPI).</param>
	public FormBanner(string html, int width, int height)
	{
		this.html = html ?? string.Empty;

		Text = BrandingUtils.BrandName;
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		AutoScaleMode = AutoScaleMode.Dpi;
		AutoScaleDimensions = new SizeF(96f, 96f);

		webBrowser = new CefWebBrowserEx { Dock = DockStyle.Fill };
		webBrowser.BeforeBrowse += WebBrowser_BeforeBrowse;

		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(6) };
		var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, AutoSize = true, MinimumSize = new Size(90, 0) };
		buttons.Controls.Add(close);

		Controls.Add(webBrowser);
		Controls.Add(buttons);
		CancelButton = close;

		ClientSize = new Size(Math.Max(200, width), Math.Max(100, height) + buttons.GetPreferredSize(Size.Empty).Height);
	}

	protected override void OnShown(EventArgs e)
	{
		base.OnShown(e);
		webBrowser.SetDocumentHtml(html);
		loaded = true;
	}

	/// <summary>
	/// Once the page is shown, following a link opens it in the user's browser instead.
	/// </summary>
	private void WebBrowser_BeforeBrowse(object? sender, BrowseEventArgs e)
	{
		if (!loaded)
			return;
		string url = e.Url ?? string.Empty;
		if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
		{
			e.Cancel = true;
			UIUtils.OpenUrl(url);
		}
	}
}
