namespace MailClient.Contact;

/// <summary>What a contact item is: a person, a distribution list, ...</summary>
public enum ContactType
{
	Normal,
	Internet,
	Single,
	Distribution,
	GroupContact,
	Contact = Normal,
	DistributionList = Distribution,
	Group = Distribution
}
