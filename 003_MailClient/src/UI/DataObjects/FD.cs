/*
 * Four named flags whose values are 0 to 3 in declaration order.
 */
namespace MailClient.UI.DataObjects;

public enum FD
{
	FD_CREATETIME,
	FD_FILESIZE,
	FD_UNICODE,
	FD_WRITESTIME,
}
