/*
 * Values of a scratch pad item's ScratchType; Items is the default.
 */
namespace MailClient.Mac.Spotlight;

public enum ScratchType
{
	Items,
	MaxId,
	RebuildIndex,
}
