// Stand-in for macOS CoreSpotlight's CSSearchableItem: an item of the search index, in a domain, with its attributes.
using Foundation;

namespace CoreSpotlight;

public class CSSearchableItem : NSObject
{
	public CSSearchableItem(string uniqueIdentifier, string domainIdentifier, CSSearchableItemAttributeSet attributeSet)
	{
		UniqueIdentifier = uniqueIdentifier;
		DomainIdentifier = domainIdentifier;
		AttributeSet = attributeSet;
	}

	/// <summary>
	/// The activity type of a user activity that opens a search result.
	/// </summary>
	public static NSString ActionType { get; } = new NSString("com.apple.corespotlightitem");

	/// <summary>
	/// The user info key of the opened item's identifier.
	/// </summary>
	public static NSString ActivityIdentifier { get; } = new NSString("kCSSearchableItemActivityIdentifier");

	public string UniqueIdentifier { get; }

	public string DomainIdentifier { get; }

	public CSSearchableItemAttributeSet AttributeSet { get; }
}
