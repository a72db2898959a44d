/*
 * Renders the emoji picker as one HTML page in the parent's browser and turns clicks on it into
 * ItemSelectedEventArgs. SetupView shows the search box, hides the groups, adds the
 * "FunctionCallback" handler and renders the page; SetSearch stores the text and renders again;
 * Deactivate removes the handler. Clicks call emojiSelected(kind, value) in the page and arrive at
 * Browser_FunctionCallback, which reports them to the parent.
 */
using System.Globalization;
using System.Net;
using System.Text;
using MailClient.UI.Controls.Chat;
using Xilium.CefGlue;

namespace MailClient.UI.Controls.Emoticons;

/// <summary>
/// The emoji tab of the emoticon picker: the emoji of the Unicode emoji blocks (limited to the
/// emoji version the chat service supports) and the service's custom emoji.
/// </summary>
public class TabEmoji : EmoticonTab
{
	/// <summary>
	/// The Unicode blocks shown, with the emoji version that introduced them.
	/// </summary>
	private static readonly (int first, int last, int version)[] Blocks =
	{
		(0x1F600, 0x1F64F, 1),
		(0x1F300, 0x1F5FF, 1),
		(0x1F680, 0x1F6FF, 1),
		(0x2600, 0x26FF, 1),
		(0x1F900, 0x1F9FF, 11),
	};

	private string searchText = string.Empty;

	public TabEmoji(ControlEmoticonTabs parent)
		: base(parent)
	{
	}

	public override void SetupView()
	{
		parentControl.SearchVisible = true;
		parentControl.GroupsVisible = false;
		parentControl.Browser.AddMessageReceiveDelegate("FunctionCallback", Browser_FunctionCallback);
		ShowItems();
	}

	public override void Deactivate()
	{
		parentControl.Browser.RemoveMessageReceiveDelegate("FunctionCallback");
	}

	public override void SetSearch(string searchText)
	{
		this.searchText = searchText ?? string.Empty;
		ShowItems();
	}

	private void ShowItems()
	{
		parentControl.Browser.SetDocumentHtml(CreateHtml());
		// Comes after SetDocumentHtml, so each newly rendered page gets the registration.
		parentControl.Browser.RegisterFunctionCallback("emojiSelected");
	}

	private string CreateHtml()
	{
		var sb = new StringBuilder("<html><head><meta charset='utf-8'><style>body{margin:4px;font-size:22px;} span{cursor:pointer;display:inline-block;width:1.4em;text-align:center;} img{width:22px;height:22px;}</style></head><body>");
		CustomEmojiList? custom = parentControl.CustomEmojis;
		// Custom emoji come first and only when the list exists and is enabled.
		if (custom != null && custom.Enabled && custom.List != null)
		{
			foreach (KeyValuePair<string, string> emoji in custom.List.Where(e => Matches(e.Key)))
			{
				string name = WebUtility.HtmlEncode(":" + emoji.Key + ":");
				sb.Append("<span title='").Append(name).Append("' onclick=\"emojiSelected('custom','").Append(WebUtility.HtmlEncode(emoji.Key)).Append("')\"><img src='")
					.Append(WebUtility.HtmlEncode(emoji.Value)).Append("'/></span>");
			}
		}
		foreach ((int first, int last, int version) in Blocks)
		{
			// A null MaxEmojiVersion shows every block; with a maximum of 10 the 0x1F900 block
			// (version 11) is skipped.
			if (parentControl.MaxEmojiVersion is int max && version > max)
				continue;
			for (int codePoint = first; codePoint <= last; codePoint++)
			{
				// Keeps only code points whose category is OtherSymbol, which drops unassigned and
				// other code points inside the ranges.
				if (CharUnicodeInfo.GetUnicodeCategory(char.ConvertFromUtf32(codePoint), 0) != UnicodeCategory.OtherSymbol)
					continue;
				string text = char.ConvertFromUtf32(codePoint);
				// Standard emoji are searched by their hex code point: 0x1F600 gives "1F600", so
				// the search "1f6" matches it.
				string name = codePoint.ToString("X");
				if (!Matches(name))
					continue;
				sb.Append("<span onclick=\"emojiSelected('emoji','").Append(text).Append("')\">").Append(text).Append("</span>");
			}
		}
		sb.Append("</body></html>");
		return sb.ToString();
	}

	/// <summary>
	/// An empty search matches every item; otherwise a case-insensitive substring test.
	/// </summary>
	private bool Matches(string name) => searchText.Length == 0 || name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;

	private void Browser_FunctionCallback(CefProcessMessage message, CefFrame frame)
	{
		using (CefListValue args = message.Arguments)
		{
			// Argument 0 is the called function's name; any other callback is ignored.
			if (args.GetString(0) != "emojiSelected")
				return;
			string kind = args.GetString(1);
			string value = args.GetString(2);
			// A custom key missing from the current list falls through and is reported as a plain
			// emoji with its value.
			if (kind == "custom" && parentControl.CustomEmojis?.List?.TryGetValue(value, out string? url) == true)
				OnItemSelected(new ItemSelectedEventArgs(ItemKind.CustomEmoji, ":" + value + ":", "<img src='" + WebUtility.HtmlEncode(url) + "' alt=':" + WebUtility.HtmlEncode(value) + ":' />"));
			else
				OnItemSelected(new ItemSelectedEventArgs(ItemKind.Emoji, value, WebUtility.HtmlEncode(value)));
		}
	}
}
