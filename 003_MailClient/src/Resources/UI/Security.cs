/*
 * Returns localized security texts, such as certificate and PGP key import messages, password
 * prompts and identity verification notes, from the embedded resource set
 * "MailClient.Resources.UI.Security". All static properties share one ResourceManager, created on
 * first access, and one culture override field. The override applies to every caller, while a null
 * override leaves the language to each thread's UI culture.
 */
namespace MailClient.Resources.UI;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Security
{
	/// <summary>
	/// Null until the first property read creates the manager; the same manager is returned
	/// afterwards.
	/// </summary>
	private static global::System.Resources.ResourceManager resourceMan;

	/// <summary>
	/// Language used for every lookup in this class when it is not null; otherwise the calling
	/// thread's UI culture is used.
	/// </summary>
	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Security()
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
				// The manager looks in this class's assembly under exactly this base name; a
				// mismatch leads to MissingManifestResourceException on the first lookup.
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.UI.Security", typeof(Security).Assembly);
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
		// Affects only this class's lookups; other resource classes keep their own culture fields.
		set => resourceCulture = value;
	}

	/// <summary>
	/// Long key names are passed as they are; the key must equal the resource entry character for
	/// character.
	/// </summary>
	internal static string AppNeedsToVerifyUserIdentityWhenExportingPrivateKeys => ResourceManager.GetString("AppNeedsToVerifyUserIdentityWhenExportingPrivateKeys", resourceCulture);
	internal static string AppNeedsToVerifyUserIdentityWhenImportingCertificates => ResourceManager.GetString("AppNeedsToVerifyUserIdentityWhenImportingCertificates", resourceCulture);
	internal static string AscFile => ResourceManager.GetString("AscFile", resourceCulture);
	internal static string CACertificateImportWarning => ResourceManager.GetString("CACertificateImportWarning", resourceCulture);
	internal static string CerFile => ResourceManager.GetString("CerFile", resourceCulture);
	internal static string CertificateKeypairAlreadyAvailable => ResourceManager.GetString("CertificateKeypairAlreadyAvailable", resourceCulture);
	internal static string CertificatesImported => ResourceManager.GetString("CertificatesImported", resourceCulture);
	internal static string CertificateWarning => ResourceManager.GetString("CertificateWarning", resourceCulture);
	internal static string EnterPassword => ResourceManager.GetString("EnterPassword", resourceCulture);
	internal static string EnterPasswordForPrivateKey => ResourceManager.GetString("EnterPasswordForPrivateKey", resourceCulture);
	internal static string ErrorImportingPGPKeyFromFile => ResourceManager.GetString("ErrorImportingPGPKeyFromFile", resourceCulture);
	internal static string FailedToSendPublicKeyDescription => ResourceManager.GetString("FailedToSendPublicKeyDescription", resourceCulture);
	internal static string FailedToSendPublicKeyTitle => ResourceManager.GetString("FailedToSendPublicKeyTitle", resourceCulture);
	internal static string InlineKey => ResourceManager.GetString("InlineKey", resourceCulture);
	internal static string KeyIdentification => ResourceManager.GetString("KeyIdentification", resourceCulture);
	internal static string KeyType => ResourceManager.GetString("KeyType", resourceCulture);
	internal static string PGPKeyImportedSuccessfully => ResourceManager.GetString("PGPKeyImportedSuccessfully", resourceCulture);
	/// <summary>
	/// The key is matched by its exact spelling, so renaming it here without renaming the resource
	/// entry makes the property return null.
	/// </summary>
	internal static string PGPPublicKeyNotMachingSenderEmail => ResourceManager.GetString("PGPPublicKeyNotMachingSenderEmail", resourceCulture);
	internal static string PrivateKey => ResourceManager.GetString("PrivateKey", resourceCulture);
	internal static string PublicKey => ResourceManager.GetString("PublicKey", resourceCulture);
	internal static string SensitiveDataIsBeingExportedFromApp => ResourceManager.GetString("SensitiveDataIsBeingExportedFromApp", resourceCulture);
	internal static string SmimePublicKeyNotMachingSenderEmail => ResourceManager.GetString("SmimePublicKeyNotMachingSenderEmail", resourceCulture);
	internal static string VerifyUserIdentityMessageFormatMac => ResourceManager.GetString("VerifyUserIdentityMessageFormatMac", resourceCulture);
}
