/*
 * Keeps certificate passwords encrypted with the program-wide master password manager: reading
 * decrypts the stored text, and writing encrypts the new value only when it differs.
 */
using MailClient.Attachments;
using MailClient.HtmlOperations;
using MailClient.Mail;
using MailClient.Protocols.ZaltaVex;
using System.Drawing.Imaging;
using MailClient.UI;
using MailClient.UI.Mail;

namespace MailClient.Security
{
	public class CertificatePasswordManager : ICertificatePasswordManager
	{
		public string GetPassword(Certificate certificate)
		{
			return MailClient.Program.MasterPasswordManager.Decrypt(certificate.EncryptedPassword);
		}

		public void SetPassword(Certificate certificate, string value)
		{
			// Compares with the decrypted current value so an unchanged password is not
			// re-encrypted. Encrypt returns null for empty input, so clearing the password stores
			// an empty string rather than null.
			if (value != GetPassword(certificate))
			{
				certificate.EncryptedPassword = Program.MasterPasswordManager.Encrypt(value) ?? string.Empty;
			}
		}
	}
}
