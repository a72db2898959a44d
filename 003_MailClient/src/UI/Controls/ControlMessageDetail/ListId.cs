namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// The List-Id of a mail of a mailing list: the list's identifier and its description.
/// </summary>
public class ListId
{
	public ListId(string id, string? description)
	{
		Id = id;
		Description = description;
	}

	/// <summary>The identifier of the list (e.g. "list.example.com").</summary>
	public string Id { get; }

	public string? Description { get; }

	/// <summary>The description of the list when it has one, else its identifier.</summary>
	public string ToShortString() => string.IsNullOrWhiteSpace(Description) ? Id : Description!;

	public override string ToString() => string.IsNullOrWhiteSpace(Description) ? "<" + Id + ">" : Description + " <" + Id + ">";
}
