using System.Collections.Immutable;

namespace MailClient.UI.Mail.Classification;

/// <summary>
/// Which classification tabs a mail view shows: the visible tabs ("all", "primary",
/// "promotions", ...), and the classifications that are not shown as tabs of their own but are
/// gathered in the "others" tab. The empty configuration (during a search, or with the tabs
/// turned off) shows no tab.
/// </summary>
public sealed class MailClassificationConfiguration
{
	/// <summary>No tab.</summary>
	public MailClassificationConfiguration()
		: this(ImmutableHashSet<string>.Empty, ImmutableHashSet<string>.Empty)
	{
	}

	public MailClassificationConfiguration(ImmutableHashSet<string> visibleTabs, ImmutableHashSet<string> others)
	{
		VisibleTabs = visibleTabs ?? ImmutableHashSet<string>.Empty;
		Others = others ?? ImmutableHashSet<string>.Empty;
	}

	/// <summary>The tabs shown.</summary>
	public ImmutableHashSet<string> VisibleTabs { get; }

	/// <summary>The tabs gathered in the "others" tab.</summary>
	public ImmutableHashSet<string> Others { get; }

	public bool IsEmpty => VisibleTabs.Count == 0;

	public void Deconstruct(out ImmutableHashSet<string> visibleTabs, out ImmutableHashSet<string> others)
	{
		visibleTabs = VisibleTabs;
		others = Others;
	}
}
