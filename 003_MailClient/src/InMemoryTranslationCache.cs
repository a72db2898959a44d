using System.Text;
using MailClient.Mail;

namespace MailClient;

/// <summary>The translations made in this session, by message id, and whether the user went back to the original.</summary>
public class InMemoryTranslationCache
{
	private sealed class Entry
	{
		public string Content = string.Empty;
		public bool IsPlain;
		public bool ShowOriginal;
	}

	private readonly Dictionary<string, Entry> entries = new();

	public void Set(string mailId, string translation, bool isPlain)
	{
		lock (entries)
			entries[mailId] = new Entry { Content = translation, IsPlain = isPlain };
	}

	public void Set(string mailId, StringBuilder translation, bool isPlain) => Set(mailId, translation.ToString(), isPlain);

	/// <summary>
	/// The translation of the message, when there is one shown (not switched back to the original)
	/// that fits the body the view shows: plain for a plain text reading, HTML otherwise.
	/// </summary>
	public bool TryGet(string mailId, MailView view, bool plainText, out StringBuilder text)
	{
		text = null!;
		Entry? entry;
		lock (entries)
			if (!entries.TryGetValue(mailId, out entry) || entry.ShowOriginal)
				return false;
		bool viewIsPlain = plainText || view.Bodies.All(b => b.GetBestRepresentation("text/html") == null);
		if (entry.IsPlain != viewIsPlain && !entry.IsPlain)
			return false;
		text = new StringBuilder(entry.Content);
		return true;
	}

	/// <summary>Whether the message has a translation that is shown.</summary>
	public bool GetIsInMemoryTranslated(string mailId)
	{
		lock (entries)
			return entries.TryGetValue(mailId, out var entry) && !entry.ShowOriginal;
	}

	/// <summary>Keeps the translation but shows the original from now on.</summary>
	public void MarkInMemoryTranslationAsShowOriginal(string mailId)
	{
		lock (entries)
			if (entries.TryGetValue(mailId, out var entry))
				entry.ShowOriginal = true;
	}

	public void Clear()
	{
		lock (entries)
			entries.Clear();
	}
}
