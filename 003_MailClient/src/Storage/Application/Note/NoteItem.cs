using MailClient.Storage.Query;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Note;

/// <summary>
/// A stored note: its vNote (or the journal it was imported from) and its flags.
/// </summary>
public class NoteItem : StoredItem, MailClient.Note.INote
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

	/// <summary>The note's summary (SUMMARY of the vNote or journal); empty when it has none.</summary>
	public string Title => (vNote as VObject.Component)?.Properties.Find<VObject.Properties.TextProperty>("SUMMARY")?.Text ?? string.Empty;

	/// <summary>When the note was last changed (as stored).</summary>
	public DateTime LastModified => Updated;

	VObject.Component MailClient.Note.INote.vNote => (VObject.Component)vNote;
}
