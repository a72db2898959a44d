using System.Text;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.HtmlOperations;
using Xilium.CefGlue;

namespace MailClient.Emoticons.Emoticons;

/// <summary>
/// The text emoticons (":-)", ";)"...) and the pictures (emoji) they are shown as.
/// </summary>
public class EmoticonManager
{
	/// <summary>The emoticons and their emoji, longest first so that ":-))" is not read as ":-)".</summary>
	internal static readonly IReadOnlyList<KeyValuePair<string, string>> Emoticons = new Dictionary<string, string>
	{
		[":-)"] = "\U0001F642", [":)"] = "\U0001F642",
		[":-D"] = "\U0001F600", [":D"] = "\U0001F600",
		[";-)"] = "\U0001F609", [";)"] = "\U0001F609",
		[":-("] = "\U0001F641", [":("] = "\U0001F641",
		[":-P"] = "\U0001F61B", [":P"] = "\U0001F61B", [":-p"] = "\U0001F61B", [":p"] = "\U0001F61B",
		[":-O"] = "\U0001F62E", [":O"] = "\U0001F62E", [":-o"] = "\U0001F62E",
		[":'("] = "\U0001F622",
		[":-|"] = "\U0001F610", [":|"] = "\U0001F610",
		["<3"] = "\u2764\uFE0F",
		["B-)"] = "\U0001F60E",
	}.OrderByDescending(p => p.Key.Length).ToList();

	/// <summary>
	/// Replaces the text emoticons in the page shown in the frame with their emoji (text inside
	/// pre, code and script elements and in links is left as it is).
	/// </summary>
	public void ReplaceEmoticons(CefWebBrowserEx browser, CefFrame frame)
	{
		var map = new StringBuilder("{");
		foreach (var pair in Emoticons)
		{
			if (map.Length > 1)
				map.Append(',');
			map.Append('\'').Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(pair.Key, false)).Append("':'")
				.Append(JsUtils.JavaScriptStringEncodeNoXmlEmbed(pair.Value, false)).Append('\'');
		}
		map.Append('}');
		browser.ExecuteJavaScript("(function(){if(!document.body)return;var m=" + map + ";var k=Object.keys(m).sort(function(a,b){return b.length-a.length;});"
			+ "var e=k.map(function(s){return s.replace(/[.*+?^${}()|[\\]\\\\]/g,'\\\\$&');});var r=new RegExp('(^|\\\\s)('+e.join('|')+')(?=\\\\s|$)','g');"
			+ "var w=document.createTreeWalker(document.body,NodeFilter.SHOW_TEXT,null,false);var n,l=[];while(n=w.nextNode())l.push(n);"
			+ "l.forEach(function(t){var p=t.parentNode;if(!p||/^(PRE|CODE|SCRIPT|STYLE|TEXTAREA|A)$/.test(p.nodeName))return;var v=t.nodeValue.replace(r,function(x,a,b){return a+m[b];});if(v!==t.nodeValue)t.nodeValue=v;});})();", frame);
	}
}
