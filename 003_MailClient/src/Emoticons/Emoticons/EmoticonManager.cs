using System.Drawing;
using System.Text;

namespace MailClient.Emoticons.Emoticons;

/// <summary>
/// The emoticons the application knows: each emoji with the text forms ("smileys") that stand
/// for it.
/// </summary>
public class EmoticonManager
{
	private readonly List<Emoticon> emoticons = new List<Emoticon>
	{
		new Emoticon("smile", "\U0001F642", ":-)", ":)"),
		new Emoticon("grin", "\U0001F600", ":-D", ":D"),
		new Emoticon("wink", "\U0001F609", ";-)", ";)"),
		new Emoticon("sad", "\U0001F641", ":-(", ":("),
		new Emoticon("tongue", "\U0001F61B", ":-P", ":P"),
		new Emoticon("surprise", "\U0001F62E", ":-O", ":O"),
		new Emoticon("cry", "\U0001F622", ":'("),
		new Emoticon("heart", "\u2764\uFE0F", "<3"),
		new Emoticon("thumbs up", "\U0001F44D", "(y)"),
	};

	/// <summary>
	/// The known emoticons.
	/// </summary>
	public IReadOnlyList<Emoticon> Emoticons => emoticons;

	/// <summary>
	/// The emoticon written so; an emoji that is not among the known ones is an emoticon of its
	/// own. Null for an empty text.
	/// </summary>
	public Emoticon? GetEmoticon(string text)
	{
		if (string.IsNullOrEmpty(text))
			return null;
		return emoticons.FirstOrDefault(e => e.StringRepresentations.Contains(text)) ?? new Emoticon(text, text);
	}

	/// <summary>
	/// The text as HTML with the text forms of the emoticons ("smileys") replaced by their emoji.
	/// </summary>
	/// <param name="scaleFactor">The scale the HTML is shown at (the emoji keep the size of the text).</param>
	/// <param name="base64Images">Whether images go into the HTML as data (the emoji are text, so they need none).</param>
	public string ReplaceStringEmoticonsWithImages(string text, SizeF scaleFactor, bool base64Images)
	{
		var result = new StringBuilder();
		int index = 0;
		while (index < text.Length)
		{
			(Emoticon Emoticon, string Form)? match = null;
			foreach (Emoticon emoticon in emoticons)
			{
				foreach (string form in emoticon.StringRepresentations.Skip(1))
				{
					if (string.CompareOrdinal(text, index, form, 0, form.Length) == 0 && (match == null || form.Length > match.Value.Form.Length))
						match = (emoticon, form);
				}
			}
			if (match != null)
			{
				result.Append(match.Value.Emoticon.StringRepresentations[0]);
				index += match.Value.Form.Length;
			}
			else
			{
				result.Append(HtmlConversion.HtmlConversion.HtmlEscape(text[index].ToString()));
				index++;
			}
		}
		return result.ToString();
	}

	/// <summary>
	/// The HTML fragment with the text forms of the emoticons in its text replaced by their emoji;
	/// markup, scripts and styles stay as they are.
	/// </summary>
	/// <param name="scaleFactor">The scale the HTML is shown at (the emoji keep the size of the text).</param>
	public string ReplaceEmoticonsInHtmlFragment(string html, SizeF scaleFactor)
	{
		if (string.IsNullOrEmpty(html))
			return html ?? string.Empty;
		var document = new HtmlAgilityPack.HtmlDocument();
		document.LoadHtml(html);
		bool changed = false;
		foreach (HtmlAgilityPack.HtmlTextNode text in document.DocumentNode.DescendantsAndSelf().OfType<HtmlAgilityPack.HtmlTextNode>().ToList())
		{
			string? parent = text.ParentNode?.Name;
			if (parent == "script" || parent == "style")
				continue;
			string decoded = HtmlAgilityPack.HtmlEntity.DeEntitize(text.Text);
			string replaced = ReplaceStringEmoticonsWithImages(decoded, scaleFactor, false);
			if (replaced != HtmlConversion.HtmlConversion.HtmlEscape(decoded))
			{
				text.Text = replaced;
				changed = true;
			}
		}
		return changed ? document.DocumentNode.OuterHtml : html;
	}

	/// <summary>
	/// Replaces, in the text of the document shown in the frame (the browser's main frame when none
	/// is given), the text forms of the emoticons by their emoji; scripts and styles stay as they are.
	/// </summary>
	public void ReplaceEmoticons(Xilium.CefGlue.WindowsForms.CefWebBrowser browser, Xilium.CefGlue.CefFrame? frame)
	{
		frame ??= browser.Browser.GetMainFrame();
		if (frame == null)
			return;
		// The longer forms go first, so ":-)" is not read as ":" followed by "-)".
		var pairs = emoticons
			.SelectMany(e => e.StringRepresentations.Skip(1).Select(form => (Form: form, Emoji: e.StringRepresentations[0])))
			.OrderByDescending(p => p.Form.Length)
			.Select(p => "[" + MailClient.UI.WebBrowserJsUtils.GetJavaScriptStringLiteral(p.Form) + "," + MailClient.UI.WebBrowserJsUtils.GetJavaScriptStringLiteral(p.Emoji) + "]");
		string script = "(function(){var m=[" + string.Join(",", pairs) + "];"
			+ "if(!document.body)return;"
			+ "var w=document.createTreeWalker(document.body,NodeFilter.SHOW_TEXT,null,false),n;"
			+ "while((n=w.nextNode())){var p=n.parentNode?n.parentNode.nodeName:'';if(p==='SCRIPT'||p==='STYLE')continue;"
			+ "var t=n.nodeValue,r=t;for(var i=0;i<m.length;i++)r=r.split(m[i][0]).join(m[i][1]);if(r!==t)n.nodeValue=r;}})();";
		frame.ExecuteJavaScript(script, frame.Url, 0);
	}
}
