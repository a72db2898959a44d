using System.Windows.Forms;
using MailClient.UI.Mail;

namespace MailClient.UI;

/// <summary>
/// Shows the encryption of a mail: whether it could be decrypted.
/// </summary>
public class FormEncryptionInfo : System.Windows.Forms.Form
{
	public FormEncryptionInfo(IEncryptionInfo encryption)
	{
		Text = "Encryption";
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new System.Drawing.Size(420, 120);
		Controls.Add(new Label
		{
			Dock = DockStyle.Fill,
			Padding = new Padding(12),
			Text = encryption.EncryptionDecoded ? "The message was encrypted and has been decrypted."
				: encryption.EncryptionCertificatePasswordNeeded ? "The message is encrypted; the password of its certificate is needed to decrypt it."
				: "The message is encrypted and could not be decrypted.",
		});
	}
}
