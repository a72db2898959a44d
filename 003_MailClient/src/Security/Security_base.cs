using System.Globalization;
using System.Resources;

namespace MailClient.Security;

/// <summary>The localizable texts of this part of the program.</summary>
public static class Security_base
{
	private static ResourceManager? resourceManager;

	public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("MailClient.src.Security.Security_base", typeof(Security_base).Assembly);

	public static CultureInfo? Culture { get; set; }

	public static string CertificateDetails => ResourceManager.GetString("CertificateDetails", Culture) ?? "CertificateDetails";

	public static string CertificateDetailsCertificateInvalid => ResourceManager.GetString("CertificateDetailsCertificateInvalid", Culture) ?? "CertificateDetailsCertificateInvalid";

	public static string eMKeybookDeleteFailedCaption => ResourceManager.GetString("eMKeybookDeleteFailedCaption", Culture) ?? "eMKeybookDeleteFailedCaption";

	public static string eMKeybookDeleteFailedDescription => ResourceManager.GetString("eMKeybookDeleteFailedDescription", Culture) ?? "eMKeybookDeleteFailedDescription";

	public static string eMKeybookDeleteVerifyCaption => ResourceManager.GetString("eMKeybookDeleteVerifyCaption", Culture) ?? "eMKeybookDeleteVerifyCaption";

	public static string eMKeybookUploadingPublicKeyFailed => ResourceManager.GetString("eMKeybookUploadingPublicKeyFailed", Culture) ?? "eMKeybookUploadingPublicKeyFailed";

	public static string eMKeybookUploadingPublicKeyFailedDescription => ResourceManager.GetString("eMKeybookUploadingPublicKeyFailedDescription", Culture) ?? "eMKeybookUploadingPublicKeyFailedDescription";

	public static string eMKeybookVerify => ResourceManager.GetString("eMKeybookVerify", Culture) ?? "eMKeybookVerify";

	public static string KeyID => ResourceManager.GetString("KeyID", Culture) ?? "KeyID";

	public static string UserID => ResourceManager.GetString("UserID", Culture) ?? "UserID";
}
