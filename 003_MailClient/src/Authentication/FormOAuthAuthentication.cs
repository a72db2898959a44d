using System.Drawing;
using System.Windows.Forms;
using Xilium.CefGlue.WindowsForms;

namespace MailClient.Authentication;

/// <summary>
/// The provider's sign-in page in a window of the application (when the system browser cannot be used). When the
/// page sends the browser to the redirect address, that address (with the authorization answer in it) is kept in
/// <see cref="OAuthResultUri"/> and the window closes with OK.
/// </summary>
public class FormOAuthAuthentication : System.Windows.Forms.Form
{
	private readonly Uri redirectUri;
	private readonly CefWebBrowser browser;

	public FormOAuthAuthentication(Uri loginUri, Uri redirectUri)
	{
		this.redirectUri = redirectUri;

		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(520, 680);
		MinimizeBox = false;
		ShowInTaskbar = false;

		browser = new CefWebBrowser { Dock = DockStyle.Fill, StartUrl = loginUri.AbsoluteUri };
		browser.AddressChanged += Browser_AddressChanged;
		Controls.Add(browser);
	}

	/// <summary>The redirect address the sign-in page ended at; null until it did.</summary>
	public Uri? OAuthResultUri { get; private set; }

	private void Browser_AddressChanged(object? sender, EventArgs e)
	{
		if (OAuthResultUri != null || !Uri.TryCreate(browser.Address, UriKind.Absolute, out var address) || !IsRedirect(address))
			return;

		OAuthResultUri = address;
		DialogResult = DialogResult.OK;
		Close();
	}

	/// <summary>Whether the address is the redirect address (same scheme, host, port and path; the query differs).</summary>
	private bool IsRedirect(Uri address)
		=> string.Equals(address.Scheme, redirectUri.Scheme, StringComparison.OrdinalIgnoreCase)
			&& string.Equals(address.Host, redirectUri.Host, StringComparison.OrdinalIgnoreCase)
			&& address.Port == redirectUri.Port
			&& string.Equals(address.AbsolutePath.TrimEnd('/'), redirectUri.AbsolutePath.TrimEnd('/'), StringComparison.Ordinal);

	protected override void Dispose(bool disposing)
	{
		if (disposing)
			browser.AddressChanged -= Browser_AddressChanged;
		base.Dispose(disposing);
	}
}
