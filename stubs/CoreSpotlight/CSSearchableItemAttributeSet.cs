// Stand-in for macOS CoreSpotlight's CSSearchableItemAttributeSet: the searchable attributes of an item.
using Foundation;

namespace CoreSpotlight;

public class CSSearchableItemAttributeSet : NSObject
{
	public CSSearchableItemAttributeSet(UTType contentType)
	{
		ContentType = contentType.Identifier;
	}

	public string? Identifier { get; set; }

	public string? DomainIdentifier { get; set; }

	public string? ContentType { get; set; }

	public string? Title { get; set; }

	public string? Subject { get; set; }

	public string? ContentDescription { get; set; }

	public string? TextContent { get; set; }

	public string? Creator { get; set; }

	public string? Information { get; set; }

	public string[]? Keywords { get; set; }

	public string[]? RecipientNames { get; set; }

	public string[]? RecipientEmailAddresses { get; set; }

	public string[]? AuthorEmailAddresses { get; set; }

	public NSDate? ContentCreationDate { get; set; }

	public NSDate? DownloadedDate { get; set; }

	public NSNumber? FileSize { get; set; }

	public NSUrl? ThumbnailUrl { get; set; }
}
