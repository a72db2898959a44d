using MailClient.Storage.Query;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Note;

/// <summary>
/// A stored note: its vNote (or the journal it was imported from) and its flags.
/// </summary>
public class NoteItem : StoredItem
{
	MessageFlags flags;

	NoteItem()
	{
	}

	public NoteItem(object vNote, object? originalvNote = null)
	{
		this.vNote = vNote;
		OriginalvNote = originalvNote ?? vNote;
	}

	/// <summary>The note's content (a vNote component).</summary>
	[JsonProperty]
	public dynamic vNote { get; private set; } = new object();

	/// <summary>The component the note was made from (a vNote, or a journal entry).</summary>
	[JsonProperty]
	public object? OriginalvNote { get; private set; }

	[JsonProperty]
	public MessageFlags Flags { get => flags; set => Set(ref flags, value); }

	public override ItemFlags QueryFlags => (ItemFlags)((ulong)Flags & (ulong)ItemFlags.Deleted);
}
