/*
 * Tracking-protection choices; Settings stores one by name, defaulting to BlockAndNotify.
 */
namespace MailClient.Settings;

public enum PrivacyTrackingOptions
{
	AllowAll,
	Always,
	BlockAll,
	BlockAndNotify,
	EnableTracking,
}
