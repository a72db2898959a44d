namespace MailClient.Utils;

public enum HookLib
{
	SWH_ID,
}
