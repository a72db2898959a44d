/*
 * Lets account and protocol code reach the application around it without depending on it. Through
 * it they read the application's identity, settings, culture and network state, and subscribe to
 * changes of these. They also ask for prompts, sign-in and credentials, get logs and worker
 * statuses, check certificates, build HTTP clients, handle chat file transfers and show the
 * invitation action dialog. The nested event-args class carries one request for a folder's minimum
 * number of messages to keep, and subscribers answer it by adding tasks to its list.
 */
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using MailClient.Accounts.IM;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Protocols;
using MailClient.Schedule;
using MailClient.Schedule.Itip;
using MailClient.Storage.Application;
using MailClient.Storage.Query;

namespace MailClient.Accounts;

/// <summary>
/// What the accounts and their protocols ask of the program around them: prompts and sign-in,
/// logs, settings, certificates, HTTP clients, file transfers and the like.
/// </summary>
public interface IInteractionController
{
	/// <summary>A folder's minimum number of messages to keep when only part of it is synchronized; subscribers add tasks that answer.</summary>
	public class LimitedSyncMinNumberOfMessagesToKeepInFolderEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the folder in question and a token that lets the answering tasks stop when the
		/// request is cancelled.
		/// </summary>
		public LimitedSyncMinNumberOfMessagesToKeepInFolderEventArgs(Folder folder, CancellationToken cancellationToken)
		{
			Folder = folder;
			CancellationToken = cancellationToken;
		}

		public Folder Folder { get; }

		public CancellationToken CancellationToken { get; }

		/// <summary>
		/// Starts empty; each subscriber adds a task whose result pairs a message count with a
		/// QueryCondition.
		/// </summary>
		public List<Task<(int, QueryCondition)>> Tasks { get; } = new List<Task<(int, QueryCondition)>>();
	}

	string ApplicationName { get; }

	string ApplicationVersion { get; }

	string HwGuid { get; }

	string ApplicationGUID { get; }

	bool AutoSynchronize { get; }

	CultureInfo CurrentCulture { get; }

	event EventHandler<CultureChangedEventArgs>? CultureChanged;

	string? AutoAcceptIncomingFilesPath { get; }

	bool DoNotPersistMailBodies { get; }

	bool ReadInPlaintext { get; }

	bool ConversationsEnabled { get; }

	event EventHandler ConversationsEnabledChanged;

	event EventHandler<OnlineStatusEventArgs> NetworkAvailabilityChanged;

	event EventHandler ProcessResumed;

	event EventHandler InBackgroundChanged;

	bool MarkMessagesRecent { get; }

	bool IsNetworkAvailable { get; }

	List<string> AdvancedParameters { get; }

	IMailClassifier MailClassifier { get; }

	/// <summary>
	/// The result is nullable; defaultChoice may be null when no choice is preselected.
	/// </summary>
	PromptResult<TValue>? Prompt<TValue>(string promptTitle, string promptDescription, string promptDetail, IEnumerable<PromptChoice<TValue>> choices, PromptChoice<TValue>? defaultChoice, CancellationToken cancellationToken);

	/// <summary>
	/// Adds an optional confirmation text shown with the choices, and the user's answer to it comes
	/// back in auxiliaryResult.
	/// </summary>
	PromptResult<TValue>? Prompt<TValue>(string promptTitle, string promptDescription, string promptDetail, string? auxiliaryConfirmation, IEnumerable<PromptChoice<TValue>> choices, PromptChoice<TValue>? defaultChoice, CancellationToken cancellationToken, out bool auxiliaryResult);

	void DisplayWarning(string warningTitle, string warningDescription);

	void ShowErrorMessage(string errorMessage);

	/// <summary>
	/// Gives a bool for whether new credentials were obtained; forceLogin is false unless given.
	/// </summary>
	bool ReacquireCredentials(Credentials credentials, string? serverMessage, CancellationToken cancellationToken, bool forceLogin = false);

	bool TryCreateOAuthHelper(string providerName, out OAuthHelperBase? oauthHelper);

	bool IsKnownOAuthProvider(string providerName);

	/// <summary>
	/// Returns the UI outcome together with the user name, password and save choice as entered,
	/// plus an AccountManager.
	/// </summary>
	Task<(UIResult ui, string userName, string password, bool savePassword, AccountManager accountManager)> RequestLogin(string accountName, string? username, string? password, bool savePassword, string? serverMessage, bool hasParentAccount, CancellationToken cancellationToken);

	TextWriter GetProtocolLog(IAccountConfiguration configuration);

	WorkerStatus CreateWorkerStatus(IAccount account);

	void ReportSilentError(Exception ex);

	string ComposeAlias(ContactName name, string? companyName);

	bool IsMailClassificationEnabled(Folder folder);

	T GetExternalSettingValue<T>(string valueName, T defaultValue, string? subKey = null);

	string GetDefaultIMStatusText(IIMAccount account);

	void ShowIMContactAuthorization(IAccount account, ContactIM contactIM);

	void DisposeOnMainThread(Action action);

	event EventHandler<LimitedSyncMinNumberOfMessagesToKeepInFolderEventArgs>? LimitedSyncMinNumberOfMessagesToKeepInFolderRequested;

	/// <summary>
	/// The result array is nullable, so callers must handle null besides an array of count and
	/// condition pairs.
	/// </summary>
	Task<(int, QueryCondition)[]?> GetLimitedSyncMinNumberOfMessagesToKeepInFolderAsync(Folder folder, CancellationToken cancellationToken);

	IOnlineMeetingProvider? GetOnlineMeetingProviderForConfigurationUid(string configurationUid);

	void PlaySoundFile(string? soundFile);

	string MimeTypeFromExtension(string? extension);

	IMFileTransfer? GetFileTransfer(string id);

	void OnIncomingTransferRequested(FileTransferRequestEventArgs e);

	/// <summary>
	/// thread is optional and null outside a thread; transferId identifies the transfer that
	/// GetFileTransfer looks up by id.
	/// </summary>
	IMFileTransfer AddIMFileTransfer(IIMAccount account, string name, string? fileName, long size, FileTransferDirection direction, string transferId, string description, string to, string? thread);

	(int Width, int Height) GetImageSize(Stream stream);

	bool IsImipByHeader(IMail mail);

	Task<(bool, string?)> ShowImipActionChoiceDialog(IScheduleObject scheduleObject, ItipAction action);

	/// <summary>
	/// Takes the same host, certificate, chain and policy errors as a .NET SslStream validation
	/// callback; trustedRoots is optional and null unless given.
	/// </summary>
	bool ValidateCertificate(string? host, X509Certificate? certificate, X509Chain? chain, SslPolicyErrors sslPolicyErrors, CancellationToken cancellationToken, IReadOnlyList<X509Certificate>? trustedRoots = null);

	void RefreshTags();

	/// <summary>
	/// With only the required arguments, the client follows redirects, logs without the auth log,
	/// does not prefer the system handler and gets no explicit proxy.
	/// </summary>
	HttpClient CreateHttpClient(ICredentials? credentials, TextWriter? loggingWriter, bool authLog = false, bool allowAutoRedirect = true, bool preferSystemHandler = false, WebProxy? proxy = null);
}
