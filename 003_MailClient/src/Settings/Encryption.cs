namespace MailClient.Settings;

/// <summary>How an exported settings file is protected.</summary>
public enum Encryption
{
	/// <summary>Plain XML.</summary>
	None,

	/// <summary>The document as AES-256 text under the export password (CBC, 128-bit IV, HMAC-SHA256).</summary>
	AES256_Cbc_IV128_Hmac_Sha256,

	/// <summary>The encryption of exports: the same as <see cref="AES256_Cbc_IV128_Hmac_Sha256"/>.</summary>
	Export = AES256_Cbc_IV128_Hmac_Sha256,
}
