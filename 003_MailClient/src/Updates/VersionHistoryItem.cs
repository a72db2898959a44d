/*
 * One version's entry in a change history, with its caption, date and text.
 */
namespace MailClient.Updates;

/// <summary>What a version brought; ordered newest first.</summary>
public class VersionHistoryItem : IComparable<VersionHistoryItem>
{
	public VersionHistoryItem(Version version, string caption, DateTime date, string text)
	{
		Version = version;
		Caption = caption;
		Date = date;
		Text = text;
	}

	public Version Version { get; }

	public string Caption { get; }

	public DateTime Date { get; }

	public string Text { get; }

	public int CompareTo(VersionHistoryItem? other)
	{
		// Compares the other item's version to this one, so a sort puts newer versions first (2.0
		// before 1.5). A null other item sorts after this one.
		return other == null ? -1 : other.Version.CompareTo(Version);
	}
}
