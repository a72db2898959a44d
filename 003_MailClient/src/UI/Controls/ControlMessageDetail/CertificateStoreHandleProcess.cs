using System.Windows.Forms;
using MailClient.Common.UI;
using MessageBox = MailClient.Common.UI.MessageBox;
using MailClient.Security.CertificateStorage;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// The questions asked before the confirmation message of a key directory is answered: its
/// disclaimer, and whether the key to upload or delete is the user's.
/// </summary>
public static class CertificateStoreHandleProcess
{
	/// <summary>
	/// Asks the user to accept the disclaimer of the key directory and keeps the answer on it.
	/// </summary>
	public static Task<VerificationResult> ShowDisclaimerForm(ICertificateStorageService service)
	{
		bool accepted = false;
		Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
		{
			accepted = MessageBox.Show(
				string.Format("The key directory {0} publishes your public key so that others can find it by your e-mail address. Do you accept this?", service.Name),
				service.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		});
		service.DisclaimerAccepted = accepted;
		return Task.FromResult(accepted ? VerificationResult.Success : VerificationResult.Failed);
	}

	/// <summary>
	/// Shows the fingerprint of the key the directory asks about and asks the user to confirm
	/// that the key is the user's; keeps the answer on the directory.
	/// </summary>
	public static Task<VerificationResult> ShowCertificateHashDialog(ICertificateStorageService service, MailItem mailItem, IWin32Window owner)
	{
		bool confirmed = false;
		Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
		{
			string fingerprint = service.CertificateToProcess?.Thumbprint ?? string.Empty;
			string address = mailItem.Envelope.To.FirstOrDefault()?.Address ?? string.Empty;
			confirmed = MessageBox.Show(owner,
				string.Format(Resources.Security_base.eMKeybookUploadWithFingerprintAndEmail, fingerprint, address) + Environment.NewLine + Environment.NewLine + "Is this your key?",
				Resources.Security_base.eMKeybookVerify, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		});
		service.OperationConfirmed = confirmed;
		return Task.FromResult(confirmed ? VerificationResult.Success : VerificationResult.Failed);
	}
}
