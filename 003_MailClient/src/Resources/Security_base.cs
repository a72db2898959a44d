/*
 * Serves localized security texts as static string properties, each read by key from one embedded
 * resource set named after this class. The first property read builds the shared ResourceManager,
 * and every later read reuses it. When Culture is set it applies to all properties at once; when
 * left null, each lookup uses the calling thread's UI culture.
 */
namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Security_base
{
	/// <summary>
	/// Built by the ResourceManager getter on first use and kept for the life of the process; it
	/// stays null until some property is read.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Security_base()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(resourceMan, null))
			{
				// The base name must match the embedded resource name in this assembly; if no such
				// resource exists, the first lookup throws MissingManifestResourceException
				// instead of returning null.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Security_base", typeof(Security_base).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		get => resourceCulture;
		set => resourceCulture = value;
	}

	/// <summary>
	/// Each property calls GetString again on every access, so a Culture change takes effect on the
	/// next read; a key found in no culture of the fallback chain yields null.
	/// </summary>
	internal static string CertificateDetails => ResourceManager.GetString("CertificateDetails", resourceCulture);
	internal static string CertificateDetailsCertificateInvalid => ResourceManager.GetString("CertificateDetailsCertificateInvalid", resourceCulture);
	internal static string eMKeybookDeleteFailedCaption => ResourceManager.GetString("eMKeybookDeleteFailedCaption", resourceCulture);
	internal static string eMKeybookDeleteFailedDescription => ResourceManager.GetString("eMKeybookDeleteFailedDescription", resourceCulture);
	internal static string eMKeybookDeleteVerifyCaption => ResourceManager.GetString("eMKeybookDeleteVerifyCaption", resourceCulture);
	internal static string eMKeybookUploadingCertificate => ResourceManager.GetString("eMKeybookUploadingCertificate", resourceCulture);
	internal static string eMKeybookUploadingPublicKeyFailed => ResourceManager.GetString("eMKeybookUploadingPublicKeyFailed", resourceCulture);
	internal static string eMKeybookUploadingPublicKeyFailedDescription => ResourceManager.GetString("eMKeybookUploadingPublicKeyFailedDescription", resourceCulture);
	internal static string eMKeybookUploadWithFingerprintAndEmail => ResourceManager.GetString("eMKeybookUploadWithFingerprintAndEmail", resourceCulture);
	internal static string eMKeybookVerify => ResourceManager.GetString("eMKeybookVerify", resourceCulture);
	internal static string CertificateDetailsFingerprint => ResourceManager.GetString("CertificateDetailsFingerprint", resourceCulture);
	internal static string CertificateDetailsExpires => ResourceManager.GetString("CertificateDetailsExpires", resourceCulture);
	internal static string KeyID => ResourceManager.GetString("KeyID", resourceCulture);
	internal static string UserID => ResourceManager.GetString("UserID", resourceCulture);
}
