/*
 * An enum whose only value, Instance, is therefore zero.
 */
namespace MailClient;

public enum CtrlClickFilter
{
	Instance,
}
