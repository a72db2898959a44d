using MailClient.Mail.Classification;

namespace MailClient.QuickActions.Classification;

/// <summary>The data of a step that classifies messages: the classification, and how far it reaches.</summary>
public class ClassificationQuickActionData
{
	public MailClassification Classification { get; set; } = (MailClassification)(-1);

	/// <summary>Classify the other messages of the same sender too.</summary>
	public bool LookupAllSimilar { get; set; }

	/// <summary>Do not add a rule that classifies the sender's future messages.</summary>
	public bool DoNotAddRules { get; set; }
}
