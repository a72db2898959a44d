/*
 * Values of a scratch pad item's SubType; DownloadedMessages is the default.
 */
namespace MailClient.Mac.Spotlight;

public enum SubType
{
	DownloadedMessages,
	NotDownloadedMessages,
	Update,
}
