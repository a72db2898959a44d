namespace MailClient.Common.UI.Controls.ControlDataGrid.Searching;

/// <summary>
/// Type-ahead search of a list: the letters typed in quick succession form a prefix, and the
/// search finds the next row whose text starts with it. A pause longer than the timeout starts a
/// new prefix; typing the same letter again steps to the next row starting with it.
/// </summary>
public class LetterLookup
{
	private readonly TimeSpan timeout;
	private string prefix = string.Empty;
	private DateTime lastKey = DateTime.MinValue;

	public LetterLookup(TimeSpan timeout)
	{
		this.timeout = timeout;
	}

	/// <summary>
	/// Forgets the typed prefix.
	/// </summary>
	public void Reset()
	{
		prefix = string.Empty;
		lastKey = DateTime.MinValue;
	}

	/// <summary>
	/// Adds the typed character and returns the row to go to, or -1 when no row matches.
	/// </summary>
	/// <param name="c">The typed character.</param>
	/// <param name="currentRow">The row that has the focus, or -1.</param>
	/// <param name="rowCount">Number of rows.</param>
	/// <param name="getText">The searched text of a row.</param>
	public int Find(char c, int currentRow, int rowCount, Func<int, string> getText)
	{
		var now = DateTime.UtcNow;
		if (now - lastKey > timeout)
			prefix = string.Empty;
		lastKey = now;

		bool repeated = prefix.Length > 0 && prefix.All(p => char.ToUpperInvariant(p) == char.ToUpperInvariant(c));
		prefix += c;
		if (rowCount == 0)
			return -1;

		// A repeated single letter cycles through the rows starting with it; a longer prefix first
		// tries the current row, so typing on does not leave a row that still matches.
		string search = repeated ? c.ToString() : prefix;
		int start = repeated || prefix.Length == 1 ? currentRow + 1 : Math.Max(0, currentRow);
		for (int i = 0; i < rowCount; i++)
		{
			int row = (start + i) % rowCount;
			if (row < 0)
				row += rowCount;
			var text = getText(row);
			if (text.StartsWith(search, StringComparison.CurrentCultureIgnoreCase))
				return row;
		}
		return -1;
	}
}
