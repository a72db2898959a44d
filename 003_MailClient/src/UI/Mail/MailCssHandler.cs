/*
 * Builds the CSS text for the mail web view from a MailCss.CssType and inserts it into an
 * IWebBrowserEx. GetCssText sends a StringWriter through the private WriteCssText dispatcher,
 * whose helpers write colour, body-font and plain-text rules drawn from Program.Settings, the
 * active theme and ColorCache.Shared. GetCssAsDict files each CSS text under a style id
 * (InternalCssId, SendCssId or an empty key), and ApplyCss and AppendCss hand every entry to the
 * browser. InternalHtml is split into its InternalPlain and Send parts so that each part lands
 * under its own id.
 */
namespace MailClient.UI.Mail
{
	using MailClient.Common.UI;
	using MailClient.Common.UI.Themes;
	using MailClient.Utils.Text;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Globalization;
	using System.IO;

	/// <summary>
	/// Contains method that creates CSS used in <see cref="WebBrowserMail"/>.
	/// </summary>
	public class MailCssHandler : MailCss.IMailCssHandler
	{
		#region Private variables

		/// <summary>
		/// Basic CSS text
		/// </summary>
		private static string basicCss =
		"blockquote.cite { margin-left: 5px; margin-right: 0px; padding-left: 10px; padding-right:0px; border-left: 1px solid #cccccc }\r\n"
		+ "blockquote.cite2 {margin-left: 5px; margin-right: 0px; padding-left: 10px; padding-right:0px; border-left: 1px solid #cccccc; margin-top: 3px; padding-top: 0px; }\r\n"
		+ "a img { border: 0px; }\r\n"
		+ "li[style='text-align: center;'], li[style='text-align: center; '], li[style='text-align: right;'], li[style='text-align: right; '] { "
		+ " list-style-position: inside;}\r\n";

		/// <summary>
		/// Basic CSS text for gloabl plain format
		/// </summary>
		/// <remarks> Monospace is very important for plaintext part since CefGlue has 
		/// weird bug for very long sentences without spaces and fonts that are not                                                                                           
		/// monospaced</remarks>
		private static string basicPlainCss =
		".plain pre, .plain tt { font-family: monospace; font-size: 100%; font-weight: normal; font-style: normal; }\r\n"
		+ ".plain div.plain_line { white-space: pre-wrap; }\r\n";

		/// <summary>
		/// Dictionary key and browser style id for the InternalPlain CSS, as set in GetCssAsDict.
		/// </summary>
		private static string internalCssId = "css_internal";

		/// <summary>
		/// Dictionary key and browser style id for the Send CSS, also used for the Send half of
		/// InternalHtml.
		/// </summary>
		private static string sendCssId = "css_styles";

		#endregion

		#region Public methods

		public static string InternalCssId {
			get {
				return internalCssId;
			}
		}

		public static string SendCssId {
			get {
				return sendCssId;
			}
		}

		/// <summary>
		/// Generates CSS in form of text based on <paramref name="type"/> parameter.
		/// </summary>
		/// <param name="type">Type of CSS required.</param>
		/// <returns></returns>
		public string GetCssText(MailCss.CssType type)
		{
			// The text is taken from the builder inside the using block, after Flush, so the whole
			// CSS is read before the writer is disposed.
			var sb = StringBuilderCache.Acquire();
			using (var writer = new StringWriter(sb)) {
				WriteCssText(writer, type);
				writer.Flush();
				
				return StringBuilderCache.GetStringAndRelease(sb);
			}
		}


		/// <summary>
		/// Writes the rules for one CssType. InternalHtml calls this method again for InternalPlain
		/// and then Send, so both parts end up in one text.
		/// </summary>
		private static void WriteCssText(TextWriter writer, MailCss.CssType type)
		{
			bool preferredFontForFixed = Program.Settings.UsePreferredFontForFixedPlainText;
			var theme = MailClient.Common.UI.Themes.ThemeManager.Instance.GetActiveTheme(null);
			var colors = ColorCache.Shared;

			// Print and PrintAndReply choose link colours from a DefaultColorTheme instead of the
			// active theme.
			bool isPrint = type == MailCss.CssType.Print || type == MailCss.CssType.PrintAndReply;

			if (type == MailCss.CssType.Send)
			{
				// Prepare CSS with send font
				var font = UIUtils.GetFontFromSettingsWithOverridden(UIUtils.FontType.MessageSend);

				// The Send CSS is the shared basic rules, then a body rule built from the
				// MessageSend font, then the .quote rule.
				writer.Write(basicCss);
				WriteBodyFontStyle(writer, font);

				// Add quote tag here
				writer.WriteLine(".quote { margin-left: 1em; margin-right: 1em; border-left: 5px #ebebeb solid; padding-left: 0.3em; }");
			}
			else if (type == MailCss.CssType.InternalPlain)
			{
				// Prepare CSS with send font
				var font = UIUtils.GetFontFromSettingsWithOverridden(UIUtils.FontType.MessageSend);

				// WritePlainPre repeats the selector from basicPlainCss. The later rule has the
				// same specificity, so it overrides the fixed monospace family and 100% size.
				writer.Write(basicPlainCss);
				WritePlainPre(writer, font, preferredFontForFixed);
				
				writer.Write("a { color: ");
				writer.Write(colors.MailLink);
				writer.Write("} ");

				writer.Write("a:visited { color: ");
				writer.Write(colors.MailLinkVisited);
				writer.WriteLine("}");

				// Set background and foreground.
				writer.Write("body { ");
				// isPrint is false for InternalPlain, so these colours come from the settings or
				// ColorCache.
				WriteBackAndForeColors(writer, colors, isPrint);
				// An 8px margin on each side is 16px in total, so the calc keeps body filling the
				// viewport; the html rule below gives it a full-height parent.
				writer.WriteLine("margin: 8px; min-height: calc(100vh - 16px); }");

				writer.WriteLine("html { min-height: 100vh; margin: 0 }");

				// Placeholder and height 100% definition.
				writer.Write("body:empty:before { content: attr(placeholder); color: ");
				// An empty body shows its placeholder attribute as generated content in the
				// theme's PlaceholderText colour.
				writer.Write(ColorTranslator.ToHtml(theme.PlaceholderText));
				writer.WriteLine("}");
			}
			else if (type == MailCss.CssType.InternalHtml)
			{
				// Order matters. The InternalPlain body rule sets colours and margins, and the
				// Send body rule that follows adds the font.
				WriteCssText(writer, MailCss.CssType.InternalPlain);
				WriteCssText(writer, MailCss.CssType.Send);
			}
			else if (type == MailCss.CssType.Info)
			{
				// Info only sets the body background and text colours.
				writer.Write("body { ");
				WriteBackAndForeColors(writer, colors, isPrint);
				writer.WriteLine("}");
			}
			else
			{
				// Prepare "read" CSS
				var printTheme = !isPrint ? theme : new DefaultColorTheme();
				// This branch covers Read, Reply, Print, PrintAndReply and any other type not
				// handled above. The read font is used for both body and plain text.
				var font = UIUtils.GetFontFromSettingsWithOverridden(UIUtils.FontType.MessageRead);

				writer.Write(basicCss);
				writer.Write(basicPlainCss);
				
				writer.Write("a { color: ");
				// Link colours are converted with ColorTranslator only for print; the screen path
				// writes the ColorCache values as they are.
				writer.Write(isPrint ? ColorTranslator.ToHtml(printTheme.MailLink) : colors.MailLink);
				writer.Write("} ");

				writer.Write("a:visited { color: ");
				writer.Write(isPrint ? ColorTranslator.ToHtml(printTheme.MailLinkVisited) : colors.MailLinkVisited);
				writer.WriteLine("}");

				WriteBodyFontStyle(writer, font);
				WritePlainPre(writer, font, preferredFontForFixed);

				// Blockquotes are hidden for every type in this branch except Reply and
				// PrintAndReply, so Print hides quoted text as well.
				switch (type) {
					case MailCss.CssType.Reply:
					case MailCss.CssType.PrintAndReply:
						break;
					default:
						writer.WriteLine("blockquote { display: none }");
						break;
				}
			}
		}
		/// <summary>
		/// Writes declarations only, without a selector or closing brace. On screen, each flag
		/// picks between a ColorCache colour and the user's own colour, and each declaration ends
		/// with "; " so the caller can append more.
		/// </summary>
		private static void WriteBackAndForeColors(TextWriter writer, ColorCache colors, bool isPrint)
		{
			if (isPrint) {
				writer.Write("background-color: white; color: black");
			} else {
				writer.Write("background-color: ");
				writer.Write(Program.Settings.DefaultMessageBackgroudColorUseTheme ? colors.MailBackground : Program.Settings.DefaultMessageBackgroudColor);
				writer.Write("; ");
				writer.Write("color: ");
				writer.Write(Program.Settings.DefaultMessageTextColorUseTheme ? colors.MailForeground : Program.Settings.DefaultMessageTextColor);
				writer.Write("; ");
			}
		}
		/// <summary>
		/// Bold and italic declarations are written only when the font style has those flags. The
		/// invariant culture keeps the size free of culture-specific decimal commas.
		/// </summary>
		private static void WriteBodyFontStyle(TextWriter writer, Font font)
		{
			writer.Write("body { font-family: ");
			WriteFontFamilyName(writer, font);
			writer.Write("; font-size: ");
			writer.Write(CommonUIUtils.FontSizeToString(font, CultureInfo.InvariantCulture));
			writer.Write("; ");
			writer.Write((font.Style & FontStyle.Bold) != 0 ? "font-weight: bold; " : string.Empty);
			writer.Write((font.Style & FontStyle.Italic) != 0 ? "font-style: italic; " : string.Empty);
			writer.WriteLine("}");

		}

		/// <summary>
		/// With the UsePreferredFontForFixedPlainText setting on, plain pre and tt use the message
		/// font family instead of monospace. Size and style follow the font either way.
		/// </summary>
		private static void WritePlainPre(TextWriter writer, Font font, bool preferredFontForFixed)
		{
			writer.Write(".plain pre, .plain tt { font-family: ");
			if (preferredFontForFixed) {
				WriteFontFamilyName(writer, font);
			} else {
				writer.Write("monospace");
			}
			writer.Write("; font-size: ");
			writer.Write(CommonUIUtils.FontSizeToString(font, CultureInfo.InvariantCulture));
			writer.Write("; ");
			writer.Write((font.Style & FontStyle.Bold) != 0 ? "font-weight: bold; " : string.Empty);
			writer.Write((font.Style & FontStyle.Italic) != 0 ? "font-style: italic; " : string.Empty);
			writer.WriteLine("}");

		}

		/// <summary>
		/// A family name with a space is wrapped in single quotes, for example 'Courier New'. A
		/// name such as Arial is written bare.
		/// </summary>
		private static void WriteFontFamilyName(TextWriter writer, Font font)
		{
			string name = font.FontFamily.Name;
			if (name.Contains(' ')) { // need quotes
				writer.Write("'");
				writer.Write(name);
				writer.Write("'");
				return;
			}
			writer.Write(name);
		}

		/// <summary>
		/// Gets CSS containing formatting for web browser as dictionary.
		/// </summary>
		/// <param name="type">Type of CSS.</param>
		/// <returns></returns>
		public Dictionary<string, string> GetCssAsDict(MailCss.CssType type)
		{
			var result = new Dictionary<string, string>();
			// InternalHtml gives two entries so that the browser gets separate styles under
			// internalCssId and sendCssId.
			if (type == MailCss.CssType.InternalHtml) { // special plain use case
				result[internalCssId] = GetCssText(MailCss.CssType.InternalPlain);
				result[sendCssId] = GetCssText(MailCss.CssType.Send);
			} else if (type == MailCss.CssType.Send) {
				result[sendCssId] = GetCssText(MailCss.CssType.Send);
			} else if (type == MailCss.CssType.InternalPlain) {
				result[internalCssId] = GetCssText(MailCss.CssType.InternalPlain);
			} else {
				// Every other type is stored under the empty key.
				result[""] = GetCssText(type);
			}
			return result;
		}

		/// <summary>
		/// Applies CSS into the <paramref name="browser"/>.
		/// </summary>
		/// <param name="browser">Web browser.</param>
		/// <param name="type">CSS type.</param>
		public void ApplyCss(IWebBrowserEx browser, MailCss.CssType type)
		{
			// ApplyCss passes every entry to InsertStyle with its key, including the empty key.
			foreach (var styleInfo in GetCssAsDict(type))
			{
				browser.InsertStyle(styleInfo.Value, styleInfo.Key);
			}
		}

		/// <summary>
		/// Appends CSS into the <paramref name="browser"/>.
		/// </summary>
		/// <param name="browser">Web browser.</param>
		/// <param name="type">CSS type.</param>
		public void AppendCss(IWebBrowserEx browser, MailCss.CssType type)
		{
			foreach(var styleInfo in GetCssAsDict(type)) {
				// Entries with an empty key go to InsertNewStyle with a null id; keyed entries go
				// to InsertStyle under that id.
				if (string.IsNullOrEmpty(styleInfo.Key)) {
					browser.InsertNewStyle(styleInfo.Value, null);
				} else {
					browser.InsertStyle(styleInfo.Value, styleInfo.Key);
				}
			}
		}

		/// <summary>
		/// Appends the given font as CSS body style.
		/// </summary>
		/// <param name="browser"></param>
		/// <param name="font"></param>
		public void AppendFontStyleAsCss(IWebBrowserEx browser, Font font)
		{
			// Writes only the body font rule for the given font and inserts it with an empty style
			// id.
			var sb = StringBuilderCache.Acquire();
			using (var writer = new StringWriter(sb)) {
				WriteBodyFontStyle(writer, font);
				writer.Flush();
				string css = StringBuilderCache.GetStringAndRelease(sb);
				browser.InsertStyle(css, string.Empty);
			}
		}
		#endregion

	}

}
