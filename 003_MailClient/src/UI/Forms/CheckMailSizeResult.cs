/*
 * Enumeration of nine outcomes a message size check can report, with no explicit values.
 */
namespace MailClient.UI.Forms;

public enum CheckMailSizeResult
{
	MessageTooLarge,
	QuotaIsReached,
	ReachedServerLimit,
	ReachedServerLimitNoCloudStorage,
	ReachedSoftLimit,
	ReachedSoftLimitNoCloudStorage,
	SendingLimitIsEqualToZero,
	SendingSettingsOperationCanceled,
	SendingWithoutLimit,
}
