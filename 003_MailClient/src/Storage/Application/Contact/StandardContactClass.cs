namespace MailClient.Storage.Application.Contact;

public enum StandardContactClass
{
	Disabled,
	Internet,
	NoAccess,
	Normal,
	Private,
	Public,
	ReadOnly,
	Undefined,
}
