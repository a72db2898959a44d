namespace MailClient.Protocols.Gdata;

public enum Gdata_base
{
	VisibilityDefault,
	VisibilityPrivate,
	VisibilityPublic,
}
