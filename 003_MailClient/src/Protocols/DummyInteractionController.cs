/*
 * Answers every interaction request of the program without showing anything: questions return the
 * default choice, while warnings, errors and silent exceptions go to the trace under the class's
 * name. Logins, credential renewals and OAuth setups are declined, the network is reported as
 * unavailable and automatic synchronization as off. All events have empty add and remove
 * accessors, so subscribing keeps no handler and nothing is ever raised. Some members still reach
 * shared program state: the settings, the account manager, the mail classifier, the registry
 * settings and the status display. Setting up accounts and file transfers throws
 * NotSupportedException.
 */
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Accounts.IM;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Schedule;
using MailClient.Schedule.Itip;
using MailClient.Storage.Application;
using MailClient.Storage.Query;

namespace MailClient.Protocols;

/// <summary>
/// The interaction of a program without its user interface (an empty profile, e.g. for the theme
/// editor's previews): it asks nothing, takes default choices, works offline and only traces what
/// it would have shown.
/// </summary>
public class DummyInteractionController : IAppInteractionController
{
	/// <summary>
	/// Falls back to the brand name when the Windows Forms application reports no product name.
	/// </summary>
	public string ApplicationName => Application.ProductName ?? BrandingUtils.BrandName;

	public string ApplicationVersion => BrandingUtils.ShortVersion;

	public string HwGuid => MailClient.Licensing.LicensingManager.HwGuid;

	public string ApplicationGUID => Program.Settings.ApplicationGUID;

	public bool AutoSynchronize => false;

	public CultureInfo CurrentCulture => CultureInfo.CurrentUICulture;

	/// <summary>
	/// Handlers are dropped: the culture is read from the current UI culture on each access, and no
	/// change is ever announced.
	/// </summary>
	public event EventHandler<CultureChangedEventArgs>? CultureChanged
	{
		add { }
		remove { }
	}

	public string? AutoAcceptIncomingFilesPath => null;

	public bool DoNotPersistMailBodies => false;

	public bool ReadInPlaintext => false;

	public bool ConversationsEnabled => false;

	public event EventHandler ConversationsEnabledChanged
	{
		add { }
		remove { }
	}

	public event EventHandler<OnlineStatusEventArgs> NetworkAvailabilityChanged
	{
		add { }
		remove { }
	}

	public event EventHandler ProcessResumed
	{
		add { }
		remove { }
	}

	public event EventHandler InBackgroundChanged
	{
		add { }
		remove { }
	}

	public bool MarkMessagesRecent => false;

	public bool IsNetworkAvailable => false;

	/// <summary>
	/// A fresh empty list for each instance; callers may add to it, but nothing in this class reads
	/// it.
	/// </summary>
	public List<string> AdvancedParameters { get; } = new List<string>();

	public IMailClassifier MailClassifier => Program.MailClassifier;

	public event EventHandler<IInteractionController.LimitedSyncMinNumberOfMessagesToKeepInFolderEventArgs>? LimitedSyncMinNumberOfMessagesToKeepInFolderRequested
	{
		add { }
		remove { }
	}

	/// <summary>
	/// Forwards to the full overload with no auxiliary confirmation and discards its auxiliary
	/// result, so both overloads behave alike.
	/// </summary>
	public PromptResult<TValue>? Prompt<TValue>(string promptTitle, string promptDescription, string promptDetail, IEnumerable<PromptChoice<TValue>> choices, PromptChoice<TValue>? defaultChoice, CancellationToken cancellationToken)
		=> Prompt(promptTitle, promptDescription, promptDetail, null, choices, defaultChoice, cancellationToken, out _);

	/// <summary>Takes the default choice (none when there is none).</summary>
	public PromptResult<TValue>? Prompt<TValue>(string promptTitle, string promptDescription, string promptDetail, string? auxiliaryConfirmation, IEnumerable<PromptChoice<TValue>> choices, PromptChoice<TValue>? defaultChoice, CancellationToken cancellationToken, out bool auxiliaryResult)
	{
		// The auxiliary confirmation is never granted, since nobody can confirm it.
		auxiliaryResult = false;
		// Only the title and description are traced; the detail and the choices are not.
		Trace.WriteLine(promptTitle + ": " + promptDescription, nameof(DummyInteractionController));
		// With no default choice the result is null; the cancellation token is not consulted.
		return defaultChoice?.Result;
	}

	public void DisplayWarning(string warningTitle, string warningDescription)
		=> Trace.WriteLine(warningTitle + ": " + warningDescription, nameof(DummyInteractionController));

	public void ShowErrorMessage(string errorMessage)
		=> Trace.WriteLine(errorMessage, nameof(DummyInteractionController));

	/// <summary>
	/// Always false, so no renewed credentials are ever supplied.
	/// </summary>
	public bool ReacquireCredentials(Credentials credentials, string? serverMessage, CancellationToken cancellationToken, bool forceLogin = false) => false;

	public bool TryCreateOAuthHelper(string providerName, out OAuthHelperBase? oauthHelper)
	{
		oauthHelper = null;
		return false;
	}

	public bool IsKnownOAuthProvider(string providerName) => false;

	/// <summary>
	/// Completes at once with Cancel, echoing the given user name and password (empty for null)
	/// together with the program's account manager.
	/// </summary>
	public Task<(UIResult ui, string userName, string password, bool savePassword, AccountManager accountManager)> RequestLogin(string accountName, string? username, string? password, bool savePassword, string? serverMessage, bool hasParentAccount, CancellationToken cancellationToken)
		=> Task.FromResult((UIResult.Cancel, username ?? string.Empty, password ?? string.Empty, savePassword, (AccountManager)Program.AccountManager));

	/// <summary>
	/// Protocol output written to it is discarded.
	/// </summary>
	public TextWriter GetProtocolLog(IAccountConfiguration configuration) => TextWriter.Null;

	/// <summary>
	/// Unlike most members here, this uses the real status display's singleton to make the worker
	/// status.
	/// </summary>
	public WorkerStatus CreateWorkerStatus(IAccount account) => GUIStatus.Instance.CreateWorkerStatus(account);

	public void ReportSilentError(Exception ex) => Trace.WriteLine(ex.ToString(), nameof(DummyInteractionController));

	/// <summary>
	/// Prefers the display name unless it is null, empty or whitespace, then the company name, then
	/// an empty string; e.g. display name " " with company "Team" gives "Team".
	/// </summary>
	public string ComposeAlias(ContactName name, string? companyName)
		=> !string.IsNullOrWhiteSpace(name.DisplayName) ? name.DisplayName : companyName ?? string.Empty;

	public bool IsMailClassificationEnabled(Folder folder) => false;

	/// <summary>
	/// Passes straight through to the registry settings helper with the same default and sub-key.
	/// </summary>
	public T GetExternalSettingValue<T>(string valueName, T defaultValue, string? subKey = null)
		=> MailClient.Utils.RegistrySettings.GetValue(valueName, defaultValue, subKey);

	/// <summary>No status text: nobody has set one.</summary>
	public string GetDefaultIMStatusText(IIMAccount account) => string.Empty;

	public void ShowIMContactAuthorization(IAccount account, ContactIM contactIM)
		=> Trace.WriteLine("Contact authorization request of " + account.Configuration.AccountName, nameof(DummyInteractionController));

	/// <summary>
	/// Runs the action at once on the calling thread instead of handing it to a main thread.
	/// </summary>
	public void DisposeOnMainThread(Action action) => action();

	/// <summary>
	/// Completes at once with null instead of asking for message-keeping rules.
	/// </summary>
	public Task<(int, QueryCondition)[]?> GetLimitedSyncMinNumberOfMessagesToKeepInFolderAsync(Folder folder, CancellationToken cancellationToken)
		=> Task.FromResult<(int, QueryCondition)[]?>(null);

	public IOnlineMeetingProvider? GetOnlineMeetingProviderForConfigurationUid(string configurationUid) => null;

	/// <summary>Plays nothing: there is nobody to hear it.</summary>
	public void PlaySoundFile(string? soundFile)
	{
	}

	/// <summary>
	/// A null extension is looked up as an empty one.
	/// </summary>
	public string MimeTypeFromExtension(string? extension) => MailClient.Utils.Utils.MimeTypeFromExtension(extension ?? string.Empty);

	public IMFileTransfer? GetFileTransfer(string id) => null;

	/// <summary>Declines: files are not received without the user interface.</summary>
	public void OnIncomingTransferRequested(FileTransferRequestEventArgs e)
		=> Trace.WriteLine("File transfer request declined", nameof(DummyInteractionController));

	public IMFileTransfer AddIMFileTransfer(IIMAccount account, string name, string? fileName, long size, FileTransferDirection direction, string transferId, string description, string to, string? thread)
		=> throw new NotSupportedException("Files are not transferred without the user interface.");

	/// <summary>
	/// Decodes the whole image just to read its size; the image is disposed but the stream is left
	/// to the caller, and data that is not an image makes Image.FromStream throw.
	/// </summary>
	public (int Width, int Height) GetImageSize(Stream stream)
	{
		using var image = Image.FromStream(stream);
		return (image.Width, image.Height);
	}

	public bool IsImipByHeader(IMail mail) => MailClient.Schedule.Imip.ImipProcessor.IsImipByHeader(mail);

	/// <summary>
	/// Completes at once with false and no text, so no iMIP action is chosen.
	/// </summary>
	public Task<(bool, string?)> ShowImipActionChoiceDialog(IScheduleObject scheduleObject, ItipAction action)
		=> Task.FromResult<(bool, string?)>((false, null));

	/// <summary>Trusts only certificates without errors: there is nobody to ask about the others.</summary>
	public bool ValidateCertificate(string? host, X509Certificate? certificate, X509Chain? chain, SslPolicyErrors sslPolicyErrors, CancellationToken cancellationToken, IReadOnlyList<X509Certificate>? trustedRoots = null)
		=> certificate != null && sslPolicyErrors == SslPolicyErrors.None;

	/// <summary>Nothing shows tags here.</summary>
	public void RefreshTags()
	{
	}

	/// <summary>
	/// A proxy is used only when one is given, so without one even the system proxy is bypassed;
	/// the returned client owns the handler and disposes it with itself.
	/// </summary>
	public HttpClient CreateHttpClient(ICredentials? credentials, TextWriter? loggingWriter, bool authLog = false, bool allowAutoRedirect = true, bool preferSystemHandler = false, WebProxy? proxy = null)
		=> new HttpClient(new HttpClientHandler { Credentials = credentials, AllowAutoRedirect = allowAutoRedirect, Proxy = proxy, UseProxy = proxy != null });

	/// <summary>
	/// Throws, like the other account factories below, because no account is configured here.
	/// </summary>
	public IBindableAccountConfiguration CreateWebDavConfiguration(string accountName, CredentialsConfiguration credentials, string host, CredentialsModelTypes accountCredentialsModel, bool onlyCalDAV, bool onlyCardDAV)
		=> throw new NotSupportedException("Accounts are not set up without the user interface.");

	public IBindableAccountConfiguration CreateJabberAccountConfiguration(string accountName, CredentialsConfiguration credentials, string host, int port, string serverDomain, bool useSSL, CredentialsModelTypes accountCredentialsModel)
		=> throw new NotSupportedException("Accounts are not set up without the user interface.");

	public IBindableAccountConfiguration CreateZaltaVexChatAccountConfiguration(string accountName, string server, CredentialsConfiguration credentials)
		=> throw new NotSupportedException("Accounts are not set up without the user interface.");
}
