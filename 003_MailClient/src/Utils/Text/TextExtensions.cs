namespace MailClient.Utils.Text;

public static class TextExtensions
{
	/// <summary>The runs of right-to-left characters (Hebrew, Arabic and the like) in the text.</summary>
	public static IEnumerable<TextRange> GetRtlRanges(this string text)
	{
		int start = -1;
		for (int i = 0; i <= text.Length; i++)
		{
			bool rtl = i < text.Length && IsRightToLeft(text[i]);
			if (rtl && start < 0)
				start = i;
			else if (!rtl && start >= 0)
			{
				yield return new TextRange(start, i - start);
				start = -1;
			}
		}
	}

	private static bool IsRightToLeft(char c)
		=> c >= '\u0590' && c <= '\u08FF' || c >= '\uFB1D' && c <= '\uFDFF' || c >= '\uFE70' && c <= '\uFEFF';
}
