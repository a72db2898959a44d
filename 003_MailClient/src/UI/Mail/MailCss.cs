using System.Drawing;

namespace MailClient.UI.Mail;

/// <summary>
/// The CSS that mail views and the composer get: a shared <see cref="IMailCssHandler"/> writes it,
/// and the static helpers put it into a browser (the message browsers implement <see cref="IWebBrowserEx"/>).
/// </summary>
public class MailCss
{
	/// <summary>
	/// Kinds of CSS the handler writes.
	/// </summary>
	public enum CssType
	{
		/// <summary>Reading CSS with quotes hidden.</summary>
		Default,
		/// <summary>Composer CSS with the send font.</summary>
		Send,
		/// <summary>Plain-text composer CSS with the theme colours.</summary>
		InternalPlain,
		/// <summary>InternalPlain followed by Send.</summary>
		InternalHtml,
		/// <summary>Only the body colours.</summary>
		Info,
		/// <summary>Reading CSS that keeps quotes.</summary>
		Reply,
		Print,
		PrintAndReply,
	}

	/// <summary>
	/// Writes mail CSS and puts it into browsers.
	/// </summary>
	public interface IMailCssHandler
	{
		string GetCssText(CssType type);

		Dictionary<string, string> GetCssAsDict(CssType type);

		void ApplyCss(IWebBrowserEx browser, CssType type);

		void AppendCss(IWebBrowserEx browser, CssType type);

		void AppendFontStyleAsCss(IWebBrowserEx browser, Font font);
	}

	/// <summary>
	/// The handler that writes the CSS.
	/// </summary>
	public static IMailCssHandler Provider { get; } = new MailCssHandler();

	/// <summary>
	/// Id of the style element with the internal (theme) CSS.
	/// </summary>
	public static string InternalCssId => MailCssHandler.InternalCssId;

	/// <summary>
	/// Id of the style element with the CSS that is sent with a message.
	/// </summary>
	public static string SendCssId => MailCssHandler.SendCssId;

	/// <summary>
	/// The handler's kind of CSS for a use.
	/// </summary>
	private static CssType ToCssType(MailCssType type) => type switch
	{
		MailCssType.All or MailCssType.AllWithColor => CssType.InternalHtml,
		MailCssType.Composer or MailCssType.ForEditor => CssType.Send,
		MailCssType.Internal or MailCssType.InternalWithColor or MailCssType.NoDarkModeCSS => CssType.InternalPlain,
		MailCssType.MessageBroadcast or MailCssType.MessageForeground or MailCssType.WebPreview => CssType.Info,
		_ => CssType.Default,
	};

	/// <summary>
	/// Replaces the browser's mail styles with the CSS of the given use.
	/// </summary>
	public static void ApplyCss(IWebBrowserEx browser, MailCssType type)
	{
		Provider.ApplyCss(browser, ToCssType(type));
	}

	/// <summary>
	/// Adds the CSS of the given use to the browser.
	/// </summary>
	public static void AppendCss(IWebBrowserEx browser, MailCssType type)
	{
		Provider.AppendCss(browser, ToCssType(type));
	}

	/// <summary>
	/// Adds the CSS of the given kind to the browser.
	/// </summary>
	public static void AppendCss(IWebBrowserEx browser, CssType type)
	{
		Provider.AppendCss(browser, type);
	}

	/// <summary>
	/// Adds a body rule with the given font to the browser.
	/// </summary>
	public static void AppendFontStyleAsCss(IWebBrowserEx browser, Font font)
	{
		Provider.AppendFontStyleAsCss(browser, font);
	}

	/// <summary>
	/// The CSS of the given use as text.
	/// </summary>
	public static string GetCssText(MailCssType type) => Provider.GetCssText(ToCssType(type));

	/// <summary>
	/// The CSS of the given use as separate style texts.
	/// </summary>
	public static string[] GetCssAsArray(MailCssType type) => Provider.GetCssAsDict(ToCssType(type)).Values.ToArray();
}
