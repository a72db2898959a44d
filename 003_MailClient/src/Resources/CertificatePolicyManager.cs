namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class CertificatePolicyManager
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal CertificatePolicyManager()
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
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.CertificatePolicyManager", typeof(CertificatePolicyManager).Assembly);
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

	internal static string CantVerifyIdentity => ResourceManager.GetString("CantVerifyIdentity", resourceCulture);
	internal static string Connect => ResourceManager.GetString("Connect", resourceCulture);
	internal static string DoNotConnect => ResourceManager.GetString("DoNotConnect", resourceCulture);
	internal static string ShowCertificate => ResourceManager.GetString("ShowCertificate", resourceCulture);
	internal static string VerifyCertificate => ResourceManager.GetString("VerifyCertificate", resourceCulture);
	internal static string VerifyCertificateContent => ResourceManager.GetString("VerifyCertificateContent", resourceCulture);
}
