namespace MailClient.UI.MassMail;

public enum VariableType
{
	AddressBook,
}
