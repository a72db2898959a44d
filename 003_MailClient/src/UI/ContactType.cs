namespace MailClient.UI;

public enum ContactType
{
	Contact,
	Distribution,
	DistributionList,
	GroupContact,
	Internet,
	Normal,
	Single,
}
