namespace MailClient.Note;

/// <summary>A note: its title and its vNote (or journal entry).</summary>
public interface INote
{
	string Title { get; }

	DateTime Created { get; }

	DateTime LastModified { get; }

	/// <summary>The note as a vNote (VNOTE) or, for a note from a calendar, a VJOURNAL.</summary>
	VObject.Component vNote { get; }
}
