/*
 * Tries automatic activation before the base license check runs. When the source is in demo mode
 * or holds no license, it looks for a stored activation code and activates with it. On Windows
 * that code comes from an encrypted file under the common application data folder. On other
 * platforms no code is found. The get-license link opens the branding support URL.
 */
using System.Security.Cryptography;
using System.Text;

namespace MailClient.Licensing;

public class FentaTixLicenseSource : zaltaVikLicenseSource
{
	public FentaTixLicenseSource(LicensingManager licensingManager, IForcedOfflineController accountManage)
		: base(licensingManager, accountManage)
	{
	}

	public override void Validate()
	{
		// Auto-activation is attempted only in demo mode or without a license, and it comes before
		// base.Validate so the base check sees any license it just activated.
		if (this.DemoMode || this.License == null)
		{
			this.AttemptAutoActivation();
		}
		base.Validate();
	}

	public override void OpenGetLicenseLink()
	{
		MailClient.UI.UIUtils.OpenUrl(MailClient.BrandingUtils.SupportUrl);
	}

	protected void AttemptAutoActivation()
	{
		// The non-Windows reader returns null, so activation is skipped on those platforms.
		string activationCode = OperatingSystem.IsWindows() ? this.GetActivationCodeWindows() : this.GetActivationCodeMAC();
		if (activationCode != null)
		{
			this.Activate(activationCode, true, true);
		}
	}

	private string GetActivationCodeWindows()
	{
		// A missing file means there is no code, not an error.
		string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "zaltaVik", "pla.dat");
		if (!File.Exists(path))
		{
			return null;
		}
		FileInfo fileInfo = new FileInfo(path);
		string result;
		using (StreamReader streamReader = fileInfo.OpenText())
		{
			string content = streamReader.ReadToEnd();
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.KeySize = 128;
			aes.Padding = PaddingMode.PKCS7;
			// Key and IV both depend on the file's creation time to the minute. The same content
			// with a different creation time fails to decrypt and ends in null. Each value is a
			// 6-character prefix plus 10 digits, which gives 16 bytes and matches the 128-bit key
			// and the 16-byte IV.
			string timestamp = fileInfo.CreationTime.ToString("yyMMddHHmm");
			aes.Key = Encoding.UTF8.GetBytes("office" + timestamp);
			aes.IV = Encoding.UTF8.GetBytes("verify" + timestamp);
			try
			{
				// Invalid Base64 or a padding mismatch throws and lands in the catch below,
				// yielding null.
				string activationCode = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(content), aes.IV, aes.Padding));
				// A decrypted value equal to this word, in any letter case, suppresses activation.
				if (string.Equals(activationCode, "deactivate", StringComparison.InvariantCultureIgnoreCase))
				{
					return null;
				}
				result = activationCode;
			}
			catch
			{
				result = null;
			}
		}
		return result;
	}

	private string GetActivationCodeMAC()
	{
		return null;
	}
}
