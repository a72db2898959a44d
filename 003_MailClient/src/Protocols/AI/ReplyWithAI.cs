namespace MailClient.Protocols.AI;

/// <summary>The kind of reply the AI is asked to write.</summary>
public enum ReplyWithAI
{
	Reply,
	ThankYou,
	ThankYouWithClose,
	TellMeMore,
	TellMeMoreNotSure,
	NotSure,
	MaybeNextTime,
	NotInterested,
	NotInterestedMaybeNextTime,
	Resolve,
	ResolveWithSomeoneElse,
	/// <summary>A reply on behalf of a contact the user picks.</summary>
	ChooseContact,
	/// <summary>A reply in the way the user writes to this contact.</summary>
	ContactSpecific,
	ReplyToContact,
	ReplyToCustomRecipient,
}
