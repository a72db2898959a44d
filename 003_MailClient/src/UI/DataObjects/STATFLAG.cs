/*
 * Two named flags: STATFLAG_DEFAULT is 0 and STATFLAG_NONAME is 1.
 */
namespace MailClient.UI.DataObjects;

public enum STATFLAG
{
	STATFLAG_DEFAULT,
	STATFLAG_NONAME,
}
