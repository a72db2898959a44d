namespace MailClient.Branding.ZaltaVex_Desktop_Client;

/// <summary>
/// Where this brand's licences are managed: the licensing API (MAILCLIENT_LICENSING_URL, else the
/// product's site) and the public key its answers are verified with (MAILCLIENT_LICENSING_PUBLIC_KEY,
/// RSA key XML; there is no default, so without it no answer can be verified).
/// </summary>
public static class Branding
{
	public static string ZaltavexLicensingUrl
	{
		get
		{
			string? configured = Environment.GetEnvironmentVariable("MAILCLIENT_LICENSING_URL");
			return string.IsNullOrWhiteSpace(configured) ? BrandingUtils.WebSite + "license-api/client-licenses" : configured!;
		}
	}

	public static string ZaltavexServerPublicKey
	{
		get
		{
			string? configured = Environment.GetEnvironmentVariable("MAILCLIENT_LICENSING_PUBLIC_KEY");
			return string.IsNullOrWhiteSpace(configured)
				? throw new InvalidOperationException("The public key of the licensing server is not configured (MAILCLIENT_LICENSING_PUBLIC_KEY).")
				: configured!;
		}
	}

	/// <summary>
	/// The maker's mark drawn at the foot of the splash screen: the brand's name in small letters
	/// on a transparent ground, in the splash screen's text colour.
	/// </summary>
	public static System.Drawing.Image IW_logo
	{
		get
		{
			var image = new System.Drawing.Bitmap(160, 24);
			using var g = System.Drawing.Graphics.FromImage(image);
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			using var font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10f, System.Drawing.FontStyle.Regular);
			using var brush = new System.Drawing.SolidBrush(BrandingUtils.SplashScreenForeground);
			var format = new System.Drawing.StringFormat { Alignment = System.Drawing.StringAlignment.Center, LineAlignment = System.Drawing.StringAlignment.Center };
			g.DrawString(BrandingUtils.BrandName, font, brush, new System.Drawing.RectangleF(0, 0, image.Width, image.Height), format);
			return image;
		}
	}
}
