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
}
