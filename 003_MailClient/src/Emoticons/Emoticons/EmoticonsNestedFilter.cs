using System.Windows.Forms;
using System.Xml;
using MailClient.Utils;

namespace MailClient.Emoticons.Emoticons;

/// <summary>
/// Writes the text emoticons of a text (standing alone between spaces) as their emoji and hands
/// the rest of the text on.
/// </summary>
public class EmoticonsNestedFilter : INestedFilter
{
	/// <param name="owner">The control the text is shown in (emoji need nothing of it).</param>
	public EmoticonsNestedFilter(Control owner)
	{
	}

	public IEnumerable<string> ProcessInput(string text, XmlWriter xmlWriter)
	{
		int position = 0;
		int start = 0;
		while (start < text.Length)
		{
			if (start == 0 || char.IsWhiteSpace(text[start - 1]))
			{
				// Each text form of an emoticon (its first representation is the emoji itself) with the emoji it stands for.
				foreach (var pair in Program.EmoticonManager.Emoticons.SelectMany(e => e.StringRepresentations.Skip(1), (e, form) => new KeyValuePair<string, string>(form, e.StringRepresentations[0])))
				{
					int end = start + pair.Key.Length;
					if (string.CompareOrdinal(text, start, pair.Key, 0, pair.Key.Length) == 0 && (end == text.Length || char.IsWhiteSpace(text[end])))
					{
						if (start > position)
							yield return text.Substring(position, start - position);
						xmlWriter.WriteString(pair.Value);
						position = end;
						start = end - 1;
						break;
					}
				}
			}
			start++;
		}
		if (position < text.Length)
			yield return text.Substring(position);
	}
}
