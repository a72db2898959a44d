namespace MailClient.Storage.Application.Contact;

public enum StandardContactClass
{
	None,
	Disabled,
	Internet,
	NoAccess,
	Normal,
	Private,
	Public,
	ReadOnly,
	Undefined,
}
