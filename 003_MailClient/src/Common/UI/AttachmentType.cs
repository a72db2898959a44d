/*
 * Two kinds of attachment distinguished within the Common.UI namespace.
 */
namespace MailClient.Common.UI;

public enum AttachmentType
{
	File,
	Regular,
}
