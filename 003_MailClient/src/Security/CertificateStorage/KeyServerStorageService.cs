/*
 * Sends public keys to a key server and treats mail from the server's sender address as its
 * confirmation requests. An upload records the certificate in CertificateToProcess, and following
 * the link in the server's reply stamps the certificate as verified and clears it. The subject of
 * the message decides whether it confirms an upload or a deletion. The enabled flag and the
 * disclaimer answer are stored in the settings under keys that begin with Name, so changing Name
 * loses what was stored before.
 */
using System.Text.RegularExpressions;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.UI;
using MailClient.UI.Controls.ControlMessageDetail;

namespace MailClient.Security.CertificateStorage;

/// <summary>
/// A key server that the user's public keys are uploaded to: it confirms an upload (or a deletion)
/// with a message from its own address holding a link, which is followed when the message arrives.
/// Whether the service is used, and whether its disclaimer was accepted, are kept in the settings.
/// </summary>
public abstract class KeyServerStorageService : ICertificateStorageService
{
	private readonly IHttpClientFactory httpClientFactory;
	private readonly MailClient.Settings.Settings settings;
	private HttpClient? client;

	protected KeyServerStorageService(IHttpClientFactory httpClientFactory, MailClient.Settings.Settings settings)
	{
		this.httpClientFactory = httpClientFactory;
		this.settings = settings;
	}

	public abstract string Name { get; }

	/// <summary>The address of the server.</summary>
	protected abstract Uri Server { get; }

	/// <summary>The address the server's confirmation messages come from.</summary>
	protected abstract string VerificationSender { get; }

	/// <summary>
	/// With no stored value the service counts as enabled.
	/// </summary>
	public bool IsEnabled => settings.GetDynamicKeyBoolValue(Name + ".Enabled", true);

	public bool? DisclaimerAccepted
	{
		// The answer is stored as 1 or 0, and a missing key reads as null (not asked yet).
		get => settings.TryGetDynamicKeyIntValue(Name + ".DisclaimerAccepted", out int value) ? value != 0 : null;
		set
		{
			if (value == null)
				settings.DeleteValue(Name + ".DisclaimerAccepted");
			else
				settings.SetDynamicKeyIntValue(Name + ".DisclaimerAccepted", value.Value ? 1 : 0);
		}
	}

	public bool? OperationConfirmed { get; set; }

	public Certificate? CertificateToProcess { get; private set; }

	/// <summary>
	/// The client is created on first use; Initialize only creates it earlier, from the same
	/// "configured" named client.
	/// </summary>
	private HttpClient Client => client ??= httpClientFactory.CreateClient("configured");

	public void Initialize() => client ??= httpClientFactory.CreateClient("configured");

	public Task<List<LookupCertificate>> SearchForCertificatesAsync(string emailAddress, CancellationToken cancellationToken)
		=> KeyServerLookup.SearchAsync(Client, Server, emailAddress, cancellationToken);

	public bool IsVerificationMail(MailItem mailItem) => IsFromServer(mailItem) && !IsAboutDeletion(mailItem);

	/// <summary>
	/// For example, "Confirm deletion of your key" or "Key removed" (matched on "delet" or "remov",
	/// in any case) is a deletion request, while "Verify your key" is an upload request.
	/// </summary>
	public bool IsDeleteVerificationMail(MailItem mailItem) => IsFromServer(mailItem) && IsAboutDeletion(mailItem);

	public Task<VerificationResult> ProcessReceivedMessage(MailItem mailItem, Certificate certificate, CancellationToken cancellationToken)
		=> FollowLinkAsync(mailItem, certificate, cancellationToken);

	public async Task<bool> ProcessReceivedDeleteMessage(MailItem mailItem, Certificate certificate, CancellationToken cancellationToken)
		=> await FollowLinkAsync(mailItem, certificate, cancellationToken).ConfigureAwait(false) == VerificationResult.Success;

	public void UploadCertificateToCertificateStore(Certificate certificate, Action<bool>? completed)
	{
		CertificateToProcess = certificate;
		// The continuation runs on the thread pool, so completed is not called on the UI thread. A
		// faulted or cancelled upload reports false before Result is read, since reading Result
		// would rethrow the error.
		KeyServerLookup.UploadAsync(Client, Server, certificate, CancellationToken.None).ContinueWith(task =>
		{
			bool uploaded = task.Status == TaskStatus.RanToCompletion && task.Result;
			if (uploaded)
				certificate.UploadedToKeybook = DateTime.UtcNow;
			completed?.Invoke(uploaded);
		}, TaskScheduler.Default);
	}

	private bool IsFromServer(MailItem mailItem)
		=> string.Equals(mailItem.Envelope.From.Address, VerificationSender, StringComparison.OrdinalIgnoreCase);

	private static bool IsAboutDeletion(MailItem mailItem)
		=> mailItem.Subject.IndexOf("delet", StringComparison.OrdinalIgnoreCase) >= 0 || mailItem.Subject.IndexOf("remov", StringComparison.OrdinalIgnoreCase) >= 0;

	/// <summary>Follows the first link to the server in the message; success when the server answers it.</summary>
	private async Task<VerificationResult> FollowLinkAsync(MailItem mailItem, Certificate certificate, CancellationToken cancellationToken)
	{
		IMail? mail = mailItem.Mail;
		if (mail == null)
			return VerificationResult.Failed;
		string pattern = "https?://" + Regex.Escape(Server.Host) + "[^\\s\"'<>]*";
		// TextParts is lazy, so text parts after the first one holding a match are not read.
		Match link = TextParts(mail.MimeStructure).Select(text => Regex.Match(text, pattern, RegexOptions.IgnoreCase)).FirstOrDefault(m => m.Success) ?? Match.Empty;
		if (!link.Success)
			return VerificationResult.Failed;
		using HttpResponseMessage response = await Client.GetAsync(System.Net.WebUtility.HtmlDecode(link.Value), cancellationToken).ConfigureAwait(false);
		if (!response.IsSuccessStatusCode)
			return VerificationResult.Failed;
		certificate.VerifiedInKeybook = DateTime.UtcNow;
		// The pending certificate is cleared only when this message confirmed that same
		// certificate.
		if (ReferenceEquals(certificate, CertificateToProcess))
			CertificateToProcess = null;
		return VerificationResult.Success;
	}

	/// <summary>
	/// The parts are walked depth first, and only leaf parts of type text give their text.
	/// </summary>
	private static IEnumerable<string> TextParts(IMimePart part)
	{
		if (part.Subparts.Count > 0)
			return part.Subparts.SelectMany(TextParts);
		return part.ContentType.Type == "text" ? new[] { PlainTextDisplayInformation.ReadText(part) } : Enumerable.Empty<string>();
	}
}
