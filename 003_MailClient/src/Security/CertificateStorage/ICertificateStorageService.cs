using MailClient.Storage.Application.Mail;
using MailClient.UI.Controls.ControlMessageDetail;

namespace MailClient.Security.CertificateStorage;

/// <summary>
/// A key server that the user's public keys can be uploaded to (and deleted from); it confirms
/// both by mail, and the confirmation messages are handled here.
/// </summary>
public interface ICertificateStorageService : ICertificateLookupService
{
	/// <summary>Whether the user accepted the service's disclaimer (null: not asked yet).</summary>
	bool? DisclaimerAccepted { get; set; }

	/// <summary>Whether the user confirmed the pending operation (null: not asked yet).</summary>
	bool? OperationConfirmed { get; set; }

	/// <summary>The certificate of the pending upload or deletion.</summary>
	Certificate? CertificateToProcess { get; }

	void Initialize();

	/// <summary>Whether the message is the service's request to confirm an upload.</summary>
	bool IsVerificationMail(MailItem mailItem);

	/// <summary>Whether the message is the service's request to confirm a deletion.</summary>
	bool IsDeleteVerificationMail(MailItem mailItem);

	Task<VerificationResult> ProcessReceivedMessage(MailItem mailItem, Certificate certificate, CancellationToken cancellationToken);

	/// <summary>Confirms the deletion asked for by the message; whether it succeeded.</summary>
	Task<bool> ProcessReceivedDeleteMessage(MailItem mailItem, Certificate certificate, CancellationToken cancellationToken);

	/// <summary>Starts uploading the public key of the certificate (the service then sends a confirmation message).</summary>
	void UploadCertificateToCertificateStore(Certificate certificate, Action<bool>? completed);
}
