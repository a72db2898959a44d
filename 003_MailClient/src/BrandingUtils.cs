using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.Http.Headers;
using System.Reflection;

namespace MailClient;

/// <summary>
/// The product's name, version, pictures and web addresses. The web addresses are pages of the
/// product's site, whose base address is the MAILCLIENT_WEBSITE environment variable (this
/// machine by default).
/// </summary>
public static class BrandingUtils
{
	public const string BrandName = "MailClient";
	public const string ShortBrandName = "MailClient";
	public const string BrandSubName = "Desktop";
	public const string BrandFullName = BrandName + " " + BrandSubName;

	/// <summary>The URI scheme the application registers for links back to it (e.g. OAuth redirects).</summary>
	public const string ApplicationUriScheme = "mailclient";

	/// <summary>Added to the version text of personal (free) builds.</summary>
	public const string PersonalStringSuffix = " (personal)";

	/// <summary>Whether image attachments are shown below the message body.</summary>
	public const bool ShowAttachmentImagesAfterEmailBody = true;

	/// <summary>The parts of the application this build offers.</summary>
	public static ApplicationFeatures Features { get; } =
		ApplicationFeatures.AI | ApplicationFeatures.Chat | ApplicationFeatures.Classification | ApplicationFeatures.DataAccounts
		| ApplicationFeatures.FolderColors | ApplicationFeatures.QuickActions | ApplicationFeatures.TranslationsSupport
		| ApplicationFeatures.UsePrimarilyColorOfCalendar | ApplicationFeatures.Weather | ApplicationFeatures.ShowCheckForUpdateMenuItem
		| ApplicationFeatures.ShowUpdateLoggingOptionInSettings;

	private static Version AssemblyVersion => typeof(BrandingUtils).Assembly.GetName().Version ?? new Version(1, 0);

	/// <summary>The version as "major.minor.build".</summary>
	public static string ShortVersion => AssemblyVersion.ToString(3);

	public static int GetMajorVersion() => AssemblyVersion.Major;

	/// <summary>The revision of the sources the build was made from.</summary>
	public static string SourceVersion
		=> typeof(BrandingUtils).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? ShortVersion;

	public static string Copyright => "Copyright © " + DateTime.Now.Year.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + BrandName;

	public static string UserAgent => BrandName + "/" + ShortVersion;

	public static ProductInfoHeaderValue UserAgentHeader => new(BrandName, ShortVersion);

	/// <summary>The address feedback is sent to.</summary>
	public static string FeedbackEmail => "feedback@" + new Uri(WebSite).Host;

	/// <summary>The text of the message put into a new profile's inbox; empty for none.</summary>
	public static string WelcomeMail => string.Empty;

	/// <summary>Mail servers whose images are shown without asking.</summary>
	public static IReadOnlyCollection<string> TrustedImageDomains { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

	/// <summary>The base address of the product's site.</summary>
	public static string WebSite
	{
		get
		{
			string? configured = Environment.GetEnvironmentVariable("MAILCLIENT_WEBSITE");
			return string.IsNullOrWhiteSpace(configured) ? "http://localhost/" : configured!.TrimEnd('/') + "/";
		}
	}

	private static string Page(string path) => WebSite + path;

	public static string GeneralUrl => WebSite;
	public static string SupportUrl => Page("support");
	public static string ForumUrl => Page("forum");
	public static string UpsellUrl => Page("buy");
	public static string UpdateUrl => Page("updates");
	public static string ThemesUrl => Page("themes");
	public static string WidgetRssUrl => Page("news/rss");
	public static string TranslationServiceUrl => Page("api/translate");
	public static string AIInfoUrl => Page("help/ai");
	public static string BuyAIAddonUrl => Page("buy/ai");
	public static string BuyAiAddonForTrialUrl => Page("buy/ai-trial");
	public static string BuyExtraAICreditsUrl => Page("buy/ai-credits");
	public static string PGPKeyPairInfoUrl => Page("help/pgp-key-pair");
	public static string PGPEncryptionKeySizeInfoUrl => Page("help/pgp-key-size");
	public static string PGPSharePublicKeyInfoUrl => Page("help/pgp-share-public-key");
	public static string PGPSavePrivateKeyInfoUrl => Page("help/pgp-save-private-key");
	public static string SetupEncryptionInfoUrl => Page("help/encryption");
	public static string WizardWelcomeUrl => Page("welcome");
	public static string WizardLayoutUrl => Page("welcome/layout");
	public static string WizardConversationsUrl => Page("welcome/conversations");
	public static string WizardCategoriesUrl => Page("welcome/categories");
	public static string WizardRecentUrl => Page("welcome/recent");
	public static string WizardAIUrl => Page("welcome/ai");
	public static string WizardWhatsNewUrl => Page("welcome/whats-new");

	/// <summary>The address with the product and version added to its query.</summary>
	public static string AppendUserQueryParamsToUrl(string url)
		=> url + (url.Contains('?') ? "&" : "?") + "product=" + Uri.EscapeDataString(BrandName) + "&version=" + Uri.EscapeDataString(ShortVersion);

	/// <summary>The query that asks the site for a free licence.</summary>
	public static string GetFreeLicenseQueryString()
		=> "product=" + Uri.EscapeDataString(BrandName) + "&version=" + Uri.EscapeDataString(ShortVersion) + "&license=free";

	public static Icon ApplicationIcon => SystemIcons.Application;

	public static Image ApplicationTitlebarIcon => SystemIcons.Application.ToBitmap();

	public static Size AboutSize { get; } = new(480, 200);

	public static Size SplashSize { get; } = new(480, 300);

	/// <summary>Where the splash screen's texts go.</summary>
	public static Rectangle SplashContentRect { get; } = new(24, 200, 432, 80);

	public static Color SplashScreenBackground => Color.FromArgb(0x1F, 0x4E, 0x8C);

	public static Color SplashScreenForeground => Color.White;

	public static bool SplashScreenShowTips => true;

	/// <summary>The picture of the About window: the product name on the brand colour.</summary>
	public static Image About => DrawBanner(AboutSize, 28);

	public static Image SplashScreen => DrawBanner(SplashSize, 36);

	private static Image DrawBanner(Size size, float fontSize)
	{
		var image = new Bitmap(size.Width, size.Height);
		using var g = Graphics.FromImage(image);
		g.SmoothingMode = SmoothingMode.AntiAlias;
		g.Clear(SplashScreenBackground);
		using var font = new Font(FontFamily.GenericSansSerif, fontSize, FontStyle.Bold);
		using var brush = new SolidBrush(SplashScreenForeground);
		var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
		g.DrawString(BrandName, font, brush, new RectangleF(0, 0, size.Width, size.Height * 0.6f), format);
		return image;
	}

	/// <summary>The colour theme of the brand: the one used when no other is chosen.</summary>
	public static MailClient.Common.UI.Themes.IColorTheme GetDefaultColorTheme() => MailClient.Common.UI.Themes.DefaultColorTheme.Instance;

	/// <summary>The colour theme of the splash screen: the brand's own.</summary>
	public static MailClient.Common.UI.Themes.IColorTheme SplashScreenTheme => GetDefaultColorTheme();

	/// <summary>The AI service the brand offers first (the product's own, as for translations).</summary>
	public const string PreferredAIService = "zaltaVik";

	/// <summary>
	/// The public key (RSA key XML) the licensing service signs the licences it sends with
	/// (MAILCLIENT_LICENSE_SERVER_PUBLIC_KEY). There is no default: without it no licence verifies.
	/// </summary>
	public static string ServerPublicKey => RequiredKey("MAILCLIENT_LICENSE_SERVER_PUBLIC_KEY", "public key of the licensing service");

	/// <summary>
	/// The installation's private key (RSA key XML) the licences are encrypted to
	/// (MAILCLIENT_LICENSE_CLIENT_PRIVATE_KEY). There is no default: without it no licence can be read.
	/// </summary>
	public static string ClientPrivateKey => RequiredKey("MAILCLIENT_LICENSE_CLIENT_PRIVATE_KEY", "private key of the licence client");

	private static string RequiredKey(string variable, string what)
	{
		string? configured = Environment.GetEnvironmentVariable(variable);
		return string.IsNullOrWhiteSpace(configured)
			? throw new InvalidOperationException($"The {what} is not configured ({variable}).")
			: configured!;
	}

	/// The themes the brand offers before the fixed ones: its light theme and the classic look in
	/// the system's colours (keys "light" and "system" of ThemeSettingsLoader.GetBuiltInTheme).
	/// </summary>
	public static IEnumerable<MailClient.UI.Themes.UITheme> DefaultThemes => new[]
	{
		new MailClient.UI.Themes.UITheme(MailClient.Resources.UI.Forms.LightTheme, "light", Properties.Resources.screen_modern),
		new MailClient.UI.Themes.UITheme(MailClient.Resources.UI.Forms.ClassicTheme, "system", Properties.Resources.screen_classic),
	};

	/// <summary>
	/// The licence source of this build: the zaltaVik licence server, which checks the licence of
	/// the profile and applies its restrictions.
	/// </summary>
	public static MailClient.Licensing.ILicenseSource GetLicenseSource(MailClient.Licensing.LicensingManager licensingManager, MailClient.Accounts.DesktopAccountManager accountManager, MailClient.Security.IMasterPasswordManager masterPasswordManager)
	{
		return new MailClient.Licensing.zaltaVikLicenseSource(licensingManager, accountManager);
	}
}
