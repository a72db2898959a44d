/*
 * Connects protocol and account code to the desktop UI. It shows prompts, warnings, login and
 * OAuth dialogs on the UI thread while the calling worker thread blocks on wait handles or a
 * monitor. It also exposes application settings and managers as properties and builds configured
 * HttpClient pipelines. An OAuth sign-in runs through the macOS web authentication session, an
 * external browser whose redirect arrives through the static ProcessOAuthUri entry, or an embedded
 * dialog; the result is recorded in a SessionResult and waited on behind a long-operation UI.
 * Culture changes and wake notifications are relayed as events, and after Dispose every member
 * that calls ThrowIfDisposed throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using AppKit;
using AuthenticationServices;
using Foundation;
using MailClient;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Accounts.IM;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Common.UI;
using MailClient.Common.UI.TaskDialog;
using MailClient.Contact;
using MailClient.Protocols.CalDav;
using MailClient.Schedule;
using MailClient.Schedule.Itip;
using MailClient.Security;
using MailClient.Protocols.Jabber;
using MailClient.Mail;
using MailClient.ErrorReporter;
using MailClient.Mail.Classification;
using MailClient.Protocols.ZaltaVex.Chat;
using MailClient.Attachments;
using MailClient.Properties;
using MailClient.ProviderManagement.OAuth;
using MailClient.Schedule.Imip;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Query;
using MailClient.UI;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Classification;
using MailClient.UI.Notifications;
using MailClient.UI.Schedule;
using MailClient.Authentication;
using MailClient.Utils;
using ObjCRuntime;
using MailClient.Net;
using MailClient.IM;
using MailClient.Licensing;
using MailClient.Protocols;
using MailClient.Settings.Client;
using MailClient.QuickActions;
using MailClient.Widget;
using MailClient.UI.Signature;
using static MailClient.Common.UI.Marshalling;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;
using TaskDialogButton = MailClient.Common.UI.TaskDialog.TaskDialogButton;
using MessageBox = MailClient.Common.UI.MessageBox;
using Action = System.Action;

namespace MailClient.Protocols;

/// <summary>
/// One instance serves several controller interfaces. The constructor subscribes to the shared
/// CultureChanger, so the instance stays referenced by that singleton until Dispose removes the
/// handler.
/// </summary>
internal sealed class InteractionController :
    IAppInteractionController,
    IInteractionController,
    IAutoDiscoverInteractionController,
    IDisposable
{
    /// <summary>
    /// When set, GetOAuthResponse starts out choosing the embedded browser dialog; holding Alt can
    /// still flip that choice.
    /// </summary>
    public static bool RunningGUITest;

    private readonly ErrorReporter.IErrorReporterFactory errorReporterFactory;

    private readonly CertificatePolicyManager certificatePolicyManager;

    /// <summary>
    /// Invoked on every read of AdvancedParameters; nothing is cached here, so each read gets
    /// whatever list the delegate returns at that moment.
    /// </summary>
    private readonly Func<List<string>> getAdvancedParameters;

    /// <summary>
    /// Also feeds the User-Agent product token in CreateHttpClient, where spaces are removed.
    /// </summary>
    public string ApplicationName =>
        Application.ProductName.EnsureNotNull();

    public string ApplicationVersion =>
        "10.4.5674.0";

    public string HwGuid =>
        LicensingManager.HwGuid;

    public string ApplicationGUID =>
        Program.Settings.ApplicationGUID;

    public bool AutoSynchronize =>
        true;

    public event EventHandler<CultureChangedEventArgs>? CultureChanged;

    public CultureInfo CurrentCulture =>
        CultureChanger.Instance.CurrentCulture;

    /// <summary>
    /// The culture handler is hooked before the fields are stored; Dispose(true) is the only place
    /// that unhooks it.
    /// </summary>
    public InteractionController(ErrorReporter.IErrorReporterFactory errorReporterFactory,
        CertificatePolicyManager certificatePolicyManager, Func<List<string>> getAdvancedParameters)
    {
        CultureChanger.Instance.CultureChanged += Instance_CultureChanged;

        this.errorReporterFactory = errorReporterFactory;
        this.certificatePolicyManager = certificatePolicyManager;
        this.getAdvancedParameters = getAdvancedParameters;
    }

    /// <summary>
    /// Same as the full overload with no verification checkbox; the checkbox result is discarded.
    /// </summary>
    public PromptResult<TValue>? Prompt<TValue>(string promptTitle, string promptDescription, string promptDetail,
        IEnumerable<PromptChoice<TValue>> choices, PromptChoice<TValue>? defaultChoice,
        CancellationToken cancellationToken) =>
        Prompt(promptTitle, promptDescription, promptDetail, null, choices, defaultChoice, cancellationToken,
            out _);

    /// <summary>
    /// Each choice becomes a TaskDialog button whose ID starts at 100 and rises by one. The chosen
    /// ID is mapped back to its choice. For example, with three choices the IDs are 100, 101 and
    /// 102, and clicking the second returns 101, which maps to that choice's Result. Ask returns
    /// (int)DialogResult.Cancel on cancellation. Because the IDs start at 100, that value and other
    /// standard dialog results never match a choice, so the method returns null.
    /// </summary>
    public PromptResult<TValue>? Prompt<TValue>(
        string promptTitle,
        string promptDescription,
        string promptDetail,
        string? auxiliaryConfirmation,
        IEnumerable<PromptChoice<TValue>> choices,
        PromptChoice<TValue>? defaultChoice,
        CancellationToken cancellationToken,
        out bool auxiliaryResult)
    {
        ThrowIfDisposed();

        var dialog = new TaskDialog
        {
            WindowTitle = promptTitle,
            MainInstruction = promptDescription,
            Content = promptDetail
        };

        // The verification checkbox is added only for non-empty text; auxiliaryResult is still
        // read from the dialog afterwards.
        if (!string.IsNullOrEmpty(auxiliaryConfirmation))
        {
            dialog.VerificationText = auxiliaryConfirmation;
        }

        var buttons = new List<TaskDialogButton>();
        var choicesMap = new Dictionary<int, PromptChoice<TValue>>();

        var buttonResult = 100;

        foreach (var choice in choices)
        {
            var button = new TaskDialogButton(buttonResult, choice.Name);
            buttons.Add(button);

            // The comparison uses the == operator on the choice objects; if several choices
            // compare equal to the default, the last of them sets DefaultButton.
            if (choice == defaultChoice)
            {
                dialog.DefaultButton = buttonResult;
            }

            choicesMap[buttonResult] = choice;
            buttonResult++;
        }

        dialog.Buttons = buttons.ToArray();

        var index = Ask(dialog, cancellationToken);

        // If Ask returned because the token was cancelled, the dialog may still be open, so this
        // reflects the checkbox state at that moment.
        auxiliaryResult = dialog.VerificationFlagChecked;

        // IDs not in the map, such as the cancel value or a closed dialog, fall through to null.
        if (choicesMap.TryGetValue(index, out var result))
        {
            return result.Result;
        }

        return null;
    }

    /// <summary>
    /// The warning box is built, shown modally over the top-level form and disposed inside the
    /// InvokeForm callback, so it lives entirely on the UI thread.
    /// </summary>
    public void DisplayWarning(string warningTitle, string warningDescription)
    {
        InvokeForm.SafeInvoke(() =>
        {
            using var warningDialog = new FormLinkMessageBox(warningTitle, warningDescription);

            warningDialog.ShowDialog(UIUtils.FindTopLevelForm());
        });
    }

    /// <summary>
    /// The credentials object does the reacquisition work. The delegate given to it queues each
    /// requested UI method with SafeBeginInvoke and reports true at once, without waiting for the
    /// queued method to run.
    /// </summary>
    public bool ReacquireCredentials(Credentials credentials, string? serverMessage, CancellationToken cancellationToken,
        bool forceLogin = false)
    {
        ThrowIfDisposed();

        return credentials.ReacquireCredentials(invokedMethod =>
        {
            InvokeForm.SafeBeginInvoke(invokedMethod);

            return true;
        }, cancellationToken, serverMessage, forceLogin);
    }

    /// <summary>
    /// Copies the concrete helper into the base-typed out parameter so callers see the result of
    /// OAuthHelper.TryCreate unchanged.
    /// </summary>
    public bool TryCreateOAuthHelper(string providerName,
        [NotNullWhen(true)] out OAuthHelperBase? oauthHelper)
    {
        var success = OAuthHelper.TryCreate(providerName, out var helper);

        oauthHelper = helper;

        return success;
    }

    /// <summary>
    /// The parent is the open account wizard if there is one, otherwise the top-level form; a
    /// disposed parent cancels at once. If the account manager refuses OpenOAuth for an existing
    /// account, an authorization error and a notification are raised instead, and the result is
    /// cancel. If the account is not found, the flow goes on. Both branches below run
    /// synchronously, so the returned Task is already complete.
    /// </summary>
    public Task<(UIResult ui, OAuthResult? result)> GetOAuthResponse(
        IAccountConfiguration configuration,
        Uri loginUri,
        Uri redirectUri,
        CancellationToken cancellationToken)
    {
        var parentControl = Application.OpenForms.OfType<wizardInitial>().FirstOrDefault()
                            ?? (Form?)UIUtils.FindTopLevelForm();

        if (parentControl?.IsDisposed == true)
        {
            return Task.FromResult((UIResult.Cancel, (OAuthResult?)null));
        }

        if (!Program.AccountManager.OpenOAuth(configuration, typeof(AuthorizationContext)))
        {
            if (Program.AccountManager.GetAccountById(configuration.ConfigurationUID) is { } account)
            {
                GUIStatus.Instance.ReportException(new AuthorizationRequiredException(account, Resources.UI.Notifications.AuthorizationTitle));
                Notifier.Instance.AddNotification(new OAuthNotification(configuration));
                return Task.FromResult((UIResult.Cancel, (OAuthResult?)null));
            }
        }

        // Example: no GUI test, URI registration succeeds and the registry flag is false gives
        // false; holding Alt then makes it true, so the embedded dialog is used.
        var useEmbeddedBrowser = RunningGUITest || !Utils.Integration.TryRegisterApplicationUri() || ForceEmbeddedBrowser;

        if (Control.ModifierKeys.HasFlag(Keys.Alt))
        {
            useEmbeddedBrowser = !useEmbeddedBrowser;
        }

        // The one login host compared here never uses the macOS session; it goes to
        // GetOAuthResponseInner, which opens an external browser when useEmbeddedBrowser is false.
        return !useEmbeddedBrowser && !loginUri.Host.Equals("slack.com", StringComparison.OrdinalIgnoreCase)
            ? Task.FromResult(GetOAuthResponseUsingMacAuthServices(parentControl!, configuration.AccountName, loginUri, redirectUri, cancellationToken))
            : Task.FromResult(GetOAuthResponseInner(parentControl!, useEmbeddedBrowser, configuration.AccountName, loginUri, redirectUri, cancellationToken));
    }

    /// <summary>
    /// Runs an ASWebAuthenticationSession whose callback scheme is the redirect URI's scheme. The
    /// session can finish two ways: its completion handler feeds tcsAuthSession, which a background
    /// task maps to a result, or a redirect delivered through ProcessOAuthUri sets the result and
    /// cancels the session. The calling thread meanwhile blocks in WaitForResult. If CanStart is
    /// false, nothing is shown and the unset result fields are returned.
    /// </summary>
    private (UIResult ui, OAuthResult? result) GetOAuthResponseUsingMacAuthServices(Control parentControl, string accountName, Uri loginUri, Uri redirectUri, CancellationToken cancellationToken)
    {
        var result = new SessionResult();

        // Maps the WinForms control handle to an NSView so its NSWindow can anchor the
        // authentication sheet; without a window no presentation provider is set.
        var nswindow = ObjCRuntime.Runtime.GetNSObject(parentControl?.Handle ?? IntPtr.Zero) as NSView;

        var tcsAuthSession = new TaskCompletionSource<(NSUrl?, NSError?)>();

        var authSession = new ASWebAuthenticationSession(loginUri, redirectUri.Scheme!, (callbackUrl, error) =>
        {
            // Once cancellation has completed the task, the completion handler does not set a
            // result.
            if (!tcsAuthSession.Task.IsCanceled)
            {
                tcsAuthSession.SetResult((callbackUrl, error));
            }
        });

        if (nswindow?.Window is { } window)
        {
            authSession.PresentationContextProvider = new WebAuthenticationPresentationContextProviding(window);
        }

        // An ephemeral session does not share cookies or other browsing data with the user's
        // browser, so every sign-in starts without an existing browser login.
        authSession.PrefersEphemeralWebBrowserSession = true;

        // Chooses the single-argument Set, which records Ok when parsing succeeded and Error when
        // it failed or the URI was null. Cancelling the session then closes the sheet; the
        // completion handler that follows is ignored because ui is no longer None.
        Action<Uri> receiveUriAction = uri =>
        {
            result.Set(uri != null && OAuthResult.TryParse(uri, out var oauth) ? oauth : null);
            authSession.Cancel();
        };

        if (authSession.CanStart)
        {
            OpenOauthUri += receiveUriAction;

            authSession.Start();

            _ = Task.Run(() =>
            {
                // Cancelling the caller's token completes the wait as cancelled, so GetResult
                // throws and the task ends without setting a result; the continuation below still
                // runs.
                using var _ = cancellationToken.Register(() => tcsAuthSession.SetCanceled());
                var (callbackUrl, error) = tcsAuthSession.Task.ConfigureAwait(false).GetAwaiter().GetResult();
                // Keeps the session object referenced until its completion handler has come back.
                GC.KeepAlive(authSession);
                // A redirect handled by receiveUriAction has already decided the outcome.
                if (result.ui != UIResult.None)
                {
                    return;
                }

                // CanceledLogin is the error the session reports when the user dismisses the
                // sheet, so it maps to Cancel rather than Error.
                if (error != null && error.Code == (int)ASWebAuthenticationSessionError.CanceledLogin)
                {
                    result.Set(UIResult.Cancel);
                    return;
                }

                if (callbackUrl != null && OAuthResult.TryParse(callbackUrl, out var oauth))
                {
                    result.Set(UIResult.Ok, oauth);
                    return;
                }

                result.Set(UIResult.Error);

                return;
            }).ContinueWith(_ =>
            {
                OpenOauthUri -= receiveUriAction;

                Utils.Integration.UnregisterApplicationUri();
            });

            // Blocks the calling thread until one of the paths above sets the result or the long
            // operation is cancelled.
            WaitForResult(result, parentControl, accountName);
        }

        return (result.ui, result.oa);
    }

    /// <summary>
    /// Hides the application's forms and shows a long operation titled for the account. The
    /// operation blocks on the SessionResult monitor until some path calls Set. If the operation's
    /// token is cancelled first, the registration pulses the monitor so Wait can see the
    /// cancellation, and ui is then forced to Cancel. Monitor.Wait does not observe tokens on its
    /// own, so without that registration a cancel would leave the wait blocked.
    /// </summary>
    private void WaitForResult(SessionResult result, Control parentControl, string accountName)
    {
        Program.LongOperationService.HideFormsForAction(() =>
        {
            new LongOperationService(parentControl).InitOperation(string.Format(Resources.UI.Forms.PasswordRequiredFor0, accountName),
                    cancellationToken =>
                    {
                        using var _ = cancellationToken.Register(() =>
                        {
                           result.Signal();
                        });

                        result.Wait(cancellationToken);

                        // This overrides any result that arrived at the same time, so a cancelled
                        // operation always reports Cancel.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            result.ui = UIResult.Cancel;
                        }
                    }, true);
        });
    }

    /// <summary>
    /// Read from the registry on each access and false when the value is absent.
    /// </summary>
    private static bool ForceEmbeddedBrowser =>
        RegistrySettings.GetValue("ForceOAuthEmbeddedBrowser", false);

    /// <summary>
    /// Static, so every OAuth flow that has subscribed in any instance receives each URI passed to
    /// ProcessOAuthUri.
    /// </summary>
    private static event Action<Uri>? OpenOauthUri;

    /// <summary>
    /// Entry point for redirect URIs delivered to the application from outside; with no subscriber
    /// the URI is dropped.
    /// </summary>
    public static void ProcessOAuthUri(Uri uri)
    {
        OpenOauthUri?.Invoke(uri);
    }

    /// <summary>
    /// Opens the login URI in the system browser, whose redirect comes back through
    /// ProcessOAuthUri. If launching fails with a Win32Exception, it falls back to the embedded
    /// FormOAuthAuthentication dialog. In the embedded path, a dialog result other than Ok returns
    /// at once. Otherwise the dialog's redirect URI goes through the same parsing action, so both
    /// paths record their outcome in the same SessionResult.
    /// </summary>
    private (UIResult ui, OAuthResult? result) GetOAuthResponseInner(
        Form parentControl,
        bool useEmbeddedBrowser,
        string accountName,
        Uri loginUri,
        Uri redirectUri,
        CancellationToken cancellationToken)
    {
        var result = new SessionResult();

        Action<Uri> receiveUriAction = uri =>
        {
            if (uri != null && OAuthResult.TryParse(uri, out var oauth))
            {
                result.Set(UIResult.Ok, oauth);
            }
            else
            {
                result.Set(UIResult.Error);
            }
        };
        
        try
        {
            if (!useEmbeddedBrowser)
            {
                // Subscribes before the browser is launched, so a redirect that arrives quickly is
                // not missed.
                OpenOauthUri += receiveUriAction;

                try
                {
                    Process.Start(new ProcessStartInfo(loginUri.AbsoluteUri)
                    {
                        UseShellExecute = true
                    });
                }
                catch (Win32Exception e)
                {
                    Trace.WriteLine("Browser launch failed: " + e);

                    useEmbeddedBrowser = true;
                }
            }

            if (useEmbeddedBrowser)
            {
                using var authenticationDialog = new FormOAuthAuthentication(loginUri, redirectUri)
                {
                    Text = Resources.UI.Forms.PasswordRequiredTitle
                };

                // On macOS the dialog is shown without an owner form.
                result.ui = authenticationDialog.ShowDialog(OperatingSystem.IsMacOS() ? null : parentControl);

                if (result.ui != UIResult.Ok)
                {
                    return (result.ui, null);
                }

                // Overwrites the Ok set by ShowDialog with Ok or Error, depending on whether the
                // redirect URI parses.
                receiveUriAction.Invoke(authenticationDialog.OAuthResultUri!);
            }

            // In the embedded path ui is already set, so the wait loop ends at once; in the
            // browser path this waits for the redirect.
            WaitForResult(result, parentControl, accountName);

            // After a browser round trip the parent window is restored and brought back.
            var formToFocus = parentControl?.FindForm();

            if (formToFocus != null)
            {
                CommonUIUtils.Restore(formToFocus);
            }
        }
        finally
        {
            if (!useEmbeddedBrowser)
            {
                OpenOauthUri -= receiveUriAction;
            }
        }

        return (result.ui, result.oa);
    }

    /// <summary>
    /// Off the UI thread, the login dialog is queued with SafeBeginInvoke, and the caller waits for
    /// either that call to complete or the token. The lambda writes the captured locals, which are
    /// read after the wait. If the token wins, or the user cancels, the result is Cancel with empty
    /// credentials and savePassword false. On the UI thread the dialog runs directly. The returned
    /// Task is always already complete.
    /// </summary>
    public Task<(UIResult ui, string userName, string password, bool savePassword, AccountManager accountManager)> RequestLogin(
        string accountName,
        string? username,
        string? password,
        bool savePassword,
        string? serverMessage,
        bool hasParentAccount,
        CancellationToken cancellationToken)
    {
        if (InvokeForm.SafeInvokeRequired())
        {
            var uiResult = UIResult.Cancel;
            var uiUserName = string.Empty;
            var uiPassword = string.Empty;
            var uiSavePassword = savePassword;
            AccountManager? accountManager = null;

            var result = InvokeForm.SafeBeginInvoke(() =>
            {
                (uiResult, uiUserName, uiPassword, uiSavePassword, accountManager) = RequestLoginInner(
                    accountName, username, password, savePassword, serverMessage, hasParentAccount, cancellationToken);

                return (uiResult, uiUserName, uiPassword, uiSavePassword, accountManager);
            });

            // Index 0 is the queued call finishing and 1 is the token; when the token wins, the
            // dialog may still be open.
            var index = WaitHandle.WaitAny([result.AsyncWaitHandle, cancellationToken.WaitHandle]);

            if (index != 0 || uiResult == UIResult.Cancel)
            {
                return Task.FromResult((UIResult.Cancel, string.Empty, string.Empty, false, accountManager));
            }

            return Task.FromResult((uiResult, uiUserName, uiPassword, uiSavePassword, accountManager));
        }

        return Task.FromResult(RequestLoginInner(
            accountName!, username, password, savePassword, serverMessage, hasParentAccount, cancellationToken));
    }

    /// <summary>
    /// Prefills the login dialog and shows it modally over the top-level form. The global
    /// AccountManager is returned alongside in every case, including the cancel returned when the
    /// parent form is already disposed.
    /// </summary>
    private (UIResult ui, string userName, string password, bool savePassword, AccountManager accountManager) RequestLoginInner(
        string accountName,
        string? username,
        string? password,
        bool savePassword,
        string? serverMessage,
        bool hasParentAccount,
        CancellationToken cancellationToken)
    {
        using var loginDialog = new formLogin(accountName, serverMessage)
        {
            UserName = username,
            Password = password,
            SavePassword = savePassword
        };

        var parentControl = (Form?)UIUtils.FindTopLevelForm();

        if (parentControl?.IsDisposed == true)
        {
            return (UIResult.Cancel, string.Empty, string.Empty, false, Program.AccountManager);
        }

        return (
            loginDialog.ShowDialog(parentControl),
            loginDialog.UserName!,
            loginDialog.Password!,
            loginDialog.SavePassword,
            Program.AccountManager);
    }

    /// <summary>
    /// Each log writer is keyed by the account and protocol names and honors the configuration's
    /// EnableLog flag.
    /// </summary>
    public TextWriter GetProtocolLog(IAccountConfiguration configuration)
    {
        ThrowIfDisposed();
        return Tracing.GetProtocolLog(configuration.AccountName, configuration.ProtocolName, configuration.EnableLog);
    }

    public WorkerStatus CreateWorkerStatus(IAccount account)
    {
        ThrowIfDisposed();
        return GUIStatus.Instance.CreateWorkerStatus(account);
    }

    /// <summary>
    /// Creates a new reporter for each call and reports in silent mode; it does not check whether
    /// this controller has been disposed.
    /// </summary>
    public void ReportSilentError(Exception ex)
    {
        var reporter = errorReporterFactory.Create();
        reporter.ReportException(ex, ReporterMode.Silent);
    }

    public string ComposeAlias(ContactName name, string? companyName)
    {
        ThrowIfDisposed();
        return UI.Contacts.CommonOperations.ComposeAlias(name, companyName);
    }

    /// <summary>
    /// Null when auto-accept is off; otherwise the incoming-files directory is derived from the
    /// user's downloads path.
    /// </summary>
    public string? AutoAcceptIncomingFilesPath
    {
        get
        {
            ThrowIfDisposed();
            return !Program.Settings.AutoAcceptIncomingFiles ? null : Program.Settings.GetIncomingFilesDir(Utils.Utils.GetDownloadsPath()!);
        }
    }

    public bool DoNotPersistMailBodies => CommonSettings.DoNotPersistMailBodies;

    public bool ReadInPlaintext => Program.Settings.ReadInPlaintext;

    /// <summary>
    /// Handlers are attached directly to the static settings event, so they receive that event's
    /// sender rather than this controller.
    /// </summary>
    public event EventHandler ConversationsEnabledChanged
    {
        add => CommonSettings.ConversationsModeChanged += value;

        remove => CommonSettings.ConversationsModeChanged -= value;
    }

    public event EventHandler<OnlineStatusEventArgs> NetworkAvailabilityChanged
    {
        add => NetworkAvailability.NetworkAvailabilityChanged += value;

        remove => NetworkAvailability.NetworkAvailabilityChanged -= value;
    }

    /// <summary>
    /// Backing delegate for ProcessResumed; wakeObserver holds the workspace observer token while
    /// at least one handler is attached.
    /// </summary>
    public event EventHandler? processResumed;
    NSObject? wakeObserver = null;

    /// <summary>
    /// The first handler registers an NSWorkspace did-wake observer. Removing the last handler
    /// removes that observer, so the system notification stays registered only while someone
    /// listens.
    /// </summary>
    public event EventHandler ProcessResumed
    {
        add
        {
            if (processResumed is null)
            {
                var nsWorkspaceNotificationCenter = NSWorkspace.Notifications.ObserveDidWake(Notifications_ObserveDidWake);
                wakeObserver = nsWorkspaceNotificationCenter;

                var center = NSNotificationCenter.DefaultCenter;
            }
            processResumed += value;
        }

        remove
        {
            processResumed -= value;
            if (processResumed is null && wakeObserver is not null)
            {
                NSWorkspace.SharedWorkspace.NotificationCenter.RemoveObserver(wakeObserver);
                wakeObserver = null;
            }
        }
    }

    /// <summary>
    /// Forwards each wake notification with the notification's sender and empty event arguments.
    /// </summary>
    void Notifications_ObserveDidWake(object? sender, NSNotificationEventArgs e)
    {
        processResumed?.Invoke(sender, EventArgs.Empty);
    }

    public event EventHandler InBackgroundChanged
    {
        add
        {
        }
        remove
        {
        }
    }
    
    /// <summary>
    /// Any non-zero conversations mode counts as enabled.
    /// </summary>
    public bool ConversationsEnabled => CommonSettings.ConversationsMode != 0;

    public bool MarkMessagesRecent => Program.Settings.MarkMessagesRecent;

    public bool IsNetworkAvailable => NetworkAvailability.IsNetworkAvailable;

    public List<string> AdvancedParameters => getAdvancedParameters();

    public IMailClassifier MailClassifier => Program.MailClassifier;

    public bool IsMailClassificationEnabled(Folder folder)
    {
        return UI.Mail.Classification.CommonOperations.AreMailClassificationsEnabled(folder);
    }

    /// <summary>
    /// Reads the registry through RegistrySettings, optionally under a sub key, and returns
    /// defaultValue when the value is absent.
    /// </summary>
    public T GetExternalSettingValue<T>(string valueName, T defaultValue, string? subKey = null)
    {
        return RegistrySettings.GetValue(valueName, defaultValue, subKey);
    }
    
    /// <summary>
    /// A status text that is not set becomes an empty string.
    /// </summary>
    public string GetDefaultIMStatusText(IIMAccount account)
    {
        ThrowIfDisposed();
        return account.IMConfiguration.UserStatusText ?? string.Empty;
    }

    /// <summary>
    /// Queued on the UI thread; the method returns before the subscription window is shown.
    /// </summary>
    public void ShowIMContactAuthorization(IAccount account, ContactIM contactIM)
    {
        ThrowIfDisposed();
        InvokeForm.SafeBeginInvoke(() =>
            FormIMContactSubscription.Instance.AddContactAndShow(account, contactIM));
    }

    /// <summary>
    /// Queued on the UI thread, so the caller is not blocked by the message box.
    /// </summary>
    public void ShowErrorMessage(string errorMessage)
    {
        InvokeForm.SafeBeginInvoke(() => MessageBox.Show(UIUtils.FindTopLevelForm(), errorMessage,
            Resources.UI.Controls_base.Error, MessageBoxButtons.OK,  MessageBoxIcon.Error));
    }

    /// <summary>
    /// Shows the dialog on the UI thread and blocks the caller until it closes or the token is
    /// cancelled. The token's handle is listed first, so if both are signalled, the cancel value
    /// wins. On cancellation the dialog is not closed here; only the return value changes to
    /// (int)DialogResult.Cancel.
    /// </summary>
    private int Ask(TaskDialog dialog, CancellationToken cancellationToken)
    {
        ThrowIfDisposed();

        int result = 0;

        var completedEvent = new ManualResetEvent(false);

        InvokeForm.SafeBeginInvoke(() =>
        {
            result = dialog.Show(UIUtils.FindTopLevelForm());
            completedEvent.Set();
        });

        var index = WaitHandle.WaitAny([
            cancellationToken.WaitHandle,
            completedEvent
        ]);

        return index == 0 ? (int)DialogResult.Cancel : result;
    }

    /// <summary>
    /// Runs the action inline when already on the UI thread; otherwise it queues the action and
    /// returns without waiting.
    /// </summary>
    public void DisposeOnMainThread(Action action)
    {
        if (InvokeForm.SafeInvokeRequired())
        {
            InvokeForm.SafeBeginInvoke(action);
        }
        else
        {
            action();
        }
    }

    public event EventHandler<IInteractionController.LimitedSyncMinNumberOfMessagesToKeepInFolderEventArgs>?
        LimitedSyncMinNumberOfMessagesToKeepInFolderRequested;

    /// <summary>
    /// Subscribers are expected to add tasks to args.Tasks. No tasks gives null, meaning no request
    /// was made. Otherwise all tasks are awaited, and any task exception propagates through
    /// WhenAll. Only pairs with a positive count are kept: results (0, a) and (50, b) yield just
    /// (50, b), and all-zero results yield an empty array rather than null.
    /// </summary>
    public async Task<(int, QueryCondition)[]?> GetLimitedSyncMinNumberOfMessagesToKeepInFolderAsync(Folder folder,
        CancellationToken cancellationToken)
    {
        var args = new IInteractionController.LimitedSyncMinNumberOfMessagesToKeepInFolderEventArgs(folder,
            cancellationToken);

        LimitedSyncMinNumberOfMessagesToKeepInFolderRequested?.Invoke(this, args);

        if (args.Tasks.Count == 0)
        {
            return null;
        }

        await Task.WhenAll(args.Tasks).ConfigureAwait(false);

        return args.Tasks.Select(t => t.Result).Where(r => r.Item1 > 0).ToArray();
    }

    /// <summary>
    /// Re-raises with this controller as sender and the culture current at the time of raising.
    /// </summary>
    private void Instance_CultureChanged(object? sender, EventArgs e)
    {
        CultureChanged?.Invoke(this, new CultureChangedEventArgs(CultureChanger.Instance.CurrentCulture));
    }

    public IOnlineMeetingProvider? GetOnlineMeetingProviderForConfigurationUid(string configurationUid)
    {
        return Program.OnlineMeetingManager.GetOnlineMeetingProviderForConfigurationUid(configurationUid);
    }

    public bool IsKnownOAuthProvider(string providerName)
    {
        return OAuthHelperBase.CanCreate(providerName);
    }

    /// <summary>
    /// Starts from a CalDAV configuration and clears the address-book bits for calendar-only or the
    /// calendar bits for contacts-only. If both flags are true, only the calendar-only branch runs;
    /// if neither is true, the mask stays as constructed.
    /// </summary>
    public IBindableAccountConfiguration CreateWebDavConfiguration(
        string accountName,
        CredentialsConfiguration credentials,
        string host,
        CredentialsModelTypes accountCredentialsModel,
        bool onlyCalDAV, bool onlyCardDAV)
    {
        var accountConfiguration = new CalDavAccountConfiguration(accountName, credentials, true, host,
            accountCredentialsModel, new());

        if (onlyCalDAV)
        {
            accountConfiguration.DavOptionsMask &= ~DavOptions.AddressBookServerMask;
        }
        else if (onlyCardDAV)
        {
            accountConfiguration.DavOptionsMask &= ~DavOptions.CalendarServerMask;
        }

        return accountConfiguration;
    }

    public IBindableAccountConfiguration CreateJabberAccountConfiguration(
        string accountName,
        CredentialsConfiguration credentials,
        string host,
        int port,
        string serverDomain,
        bool useSSL,
        CredentialsModelTypes accountCredentialsModel)
    {
        // New Jabber configurations start with the Online status.
        return new JabberAccountConfiguration(accountName, credentials, true, host, port,
            serverDomain, useSSL, OnlineStatus.Online, accountCredentialsModel, new());
    }
    
    public IBindableAccountConfiguration CreateZaltaVexChatAccountConfiguration(
        string accountName,
        string server,
        CredentialsConfiguration credentials)
    {
        return new ZaltaVexChatAccountConfiguration(accountName, server, credentials, true);
    }

    /// <summary>
    /// With no file given, the send sound from settings is used only if playing on send is enabled.
    /// Nothing is played unless the resolved file exists. For example, null with PlaySoundOnSend
    /// false plays nothing. Playback is queued on the UI thread.
    /// </summary>
    public void PlaySoundFile(string? soundFile)
    {
        if (soundFile == null && Program.Settings.PlaySoundOnSend)
        {
            soundFile = Program.Settings.PlaySoundOnSendFilename;
        }

        if (soundFile != null && File.Exists(soundFile))
        {
            InvokeForm.SafeBeginInvoke(() =>
            {
                MailClient.Common.UI.SoundPlayer.Play(soundFile);
            });
        }
    }

    /// <summary>
    /// True only when the licensing source is the type tested here and reports DemoMode.
    /// </summary>
    public bool GetZaltaVexLicenseKey => Program.LicensingManager.Source is MailClient.Licensing.zaltaVikLicenseSource { DemoMode: true };

    private void ThrowIfDisposed()
    {
        if (_disposedValue)
        {
            throw new ObjectDisposedException("this");
        }
    }

    private bool _disposedValue = false;

    /// <summary>
    /// Idempotent: the second and later calls do nothing. The flag is set even when disposing is
    /// false, so ThrowIfDisposed starts throwing in either case.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!_disposedValue)
        {
            if (disposing)
            {
                CultureChanger.Instance.CultureChanged -= Instance_CultureChanged;
            }

            _disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
    }

    public string MimeTypeFromExtension(string? extension)
    {
        ThrowIfDisposed();
        return Utils.Utils.MimeTypeFromExtension(extension);
    }

    public IMFileTransfer? GetFileTransfer(string id)
    {
        ThrowIfDisposed();
        return IMManager.Instance.FileTransferManager.GetFileTransfer(id);
    }

    public void OnIncomingTransferRequested(FileTransferRequestEventArgs e)
    {
        ThrowIfDisposed();
        IMManager.Instance.FileTransferManager.OnIncomingTransferRequested(e);
    }

    public IMFileTransfer AddIMFileTransfer(
      IIMAccount account,
      string name,
      string? fileName,
      long size,
      FileTransferDirection direction,
      string transferId,
      string description,
      string to,
      string? thread)
    {
        ThrowIfDisposed();
        return IMManager.Instance.FileTransferManager.AddTransfer(account, name, fileName, size, direction, transferId.ToString(), description, to, thread);
    }

    /// <summary>
    /// Decodes the stream into a System.Drawing image only to read its pixel size; the image is
    /// disposed before returning.
    /// </summary>
    public (int Width, int Height) GetImageSize(Stream stream)
    {
        using var img = Image.FromStream(stream);
        var size = img.Size;
        return (size.Width, size.Height);
    }

    public bool IsImipByHeader(IMail mail)
    {
        ThrowIfDisposed();
        return ImipProcessor.IsImipByHeader(mail);
    }

    public Task<(bool, string?)> ShowImipActionChoiceDialog(
      IScheduleObject scheduleObject,
      ItipAction action)
    {
        ThrowIfDisposed();
        return UI.Schedule.CommonOperations.ShowImipActionChoiceDialog(scheduleObject, action);
    }

    /// <summary>
    /// Forwards to the shared policy manager, passing the optional extra trusted roots.
    /// </summary>
    public bool ValidateCertificate(
        string? host,
        X509Certificate? certificate,
        X509Chain? chain,
        SslPolicyErrors sslPolicyErrors,
        CancellationToken cancellationToken,
        IReadOnlyList<X509Certificate>? trustedRoots = null)
    {
        return certificatePolicyManager.ValidateServerCertificate(host, certificate, chain, sslPolicyErrors,
            trustedRoots, cancellationToken);
    }
        
    public void RefreshTags()
    {
        Program.CategoryManager.TriggerRefresh();
    }

    /// <summary>
    /// Builds the request pipeline with HttpClientBackoffHandler outermost, then the
    /// certificate-validation handler, then an optional logging handler, then the transport. The
    /// transport is an NSUrlSession handler or a managed HttpClientHandler. Certificate callbacks
    /// on the transport record failures on the validation handler. That handler sits outside the
    /// transport, so it can turn the resulting HttpRequestException into an
    /// UntrustedCertificateException.
    /// </summary>
    public HttpClient CreateHttpClient(
        ICredentials? credentials,
        TextWriter? loggingWriter,
        bool authLog = false,
        bool allowAutoRedirect = true,
        bool preferSystemHandler = false,
        WebProxy? proxy = null
        )
    {
        HttpMessageHandler innerHandler;

        ICredentials? credentialsToUse = default;

        // From a credential cache, the first OAuth2 credential it contains replaces the cache; a
        // cache without one is used as it is.
        if (credentials is CredentialCache cache)
        {
            var networkCredential = cache
                .OfType<MailClient.Authentication.OAuth2NetworkCredential>()
                .FirstOrDefault();

            credentials = networkCredential ?? credentials;
        }
        
        if (credentials is not MailClient.Authentication.OAuth2NetworkCredential)
        {
            // Plain network credentials, other than the process default credentials, are wrapped
            // so Negotiate is never answered with them; default credentials and other credential
            // types pass through unchanged.
            if (!ReferenceEquals(credentials, CredentialCache.DefaultNetworkCredentials) &&
                credentials is NetworkCredential)
            {
                credentialsToUse = new NoNegotiateProxyCredentials(credentials);
            }
            else
            {
                credentialsToUse = credentials;
            }
        }
        else
        {
            credentialsToUse = credentials;
        }

        var validationCallback = new HttpClientCertificationValidationMessageHandler(certificatePolicyManager);

        // The system handler is used only when requested, not disabled through the registry value,
        // and no explicit proxy is given, because the proxy is applied only to HttpClientHandler.
        if (preferSystemHandler && GetExternalSettingValue<bool>("AllowNSUrlSession", true) && proxy == null)
        {
            // An ephemeral configuration keeps no persistent cache or cookies; a fresh
            // CookieContainer is also assigned per client.
            var nSUrlSessionHandler = new NSUrlSessionHandler(NSUrlSessionConfiguration.EphemeralSessionConfiguration);
            innerHandler = nSUrlSessionHandler;

            nSUrlSessionHandler.CookieContainer = new CookieContainer();
            nSUrlSessionHandler.AllowAutoRedirect = allowAutoRedirect;
            nSUrlSessionHandler.Credentials = credentialsToUse;

            nSUrlSessionHandler.ServerCertificateCustomValidationCallback = validationCallback.ValidateCertificate;

            if (loggingWriter != null)
            {
                innerHandler = new HttpClientLoggingHandler(innerHandler, loggingWriter, authLog);
            }
        }
        else
        {
            var handler = new HttpClientHandler();
            innerHandler = handler;

            // Responses are decompressed automatically for every supported encoding, and
            // credentials are sent up front on later requests.
            handler.AutomaticDecompression = DecompressionMethods.All;;
            handler.PreAuthenticate = true;
            handler.CookieContainer = new CookieContainer();
            handler.AllowAutoRedirect = allowAutoRedirect;
            handler.Credentials = credentialsToUse;

            if (proxy != null)
            {
                handler.Proxy = proxy;
                handler.UseProxy = true;
            }

            if (OperatingSystem.IsWindowsVersionAtLeast(10, 0, 0, 0) && !OperatingSystem.IsWindowsVersionAtLeast(10, 0, 20348, 0))
            {
                /* Support for TLS 1.3 disabled on Windows 10 before build 20348 for better compatibility */
                handler.SslProtocols = System.Security.Authentication.SslProtocols.Tls12;
            }

            handler.ServerCertificateCustomValidationCallback = validationCallback.ValidateCertificate;

            if (loggingWriter != null)
            {
                var loggingHandler = new HttpClientLoggingHandler(innerHandler, loggingWriter, authLog);
                
                // For auth logging, the non-public Handler property is read by reflection to reach
                // the underlying SocketsHttpHandler. Its PlaintextStreamFilter then logs the
                // request that opened each new connection. If the property or type is not found,
                // this hook is skipped and ordinary logging remains.
                if (authLog)
                {
                    var handlerProperty = typeof(HttpClientHandler).GetProperty("Handler", 
                        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    
                    if (handlerProperty != null)
                    {
                        var socketsHttpHandler = handlerProperty.GetValue(handler) as System.Net.Http.SocketsHttpHandler;
                        
                        if (socketsHttpHandler != null)
                        {
                            socketsHttpHandler.PlaintextStreamFilter = (context, ct) =>
                            {
                                // The filter blocks on the log call before handing back the
                                // unchanged plaintext stream.
                                loggingHandler.LogRequest(context.InitialRequestMessage, ct, "PlaintextStreamFilter").ConfigureAwait(false).GetAwaiter().GetResult();

                                return ValueTask.FromResult(context.PlaintextStream);
                            };
                        }
                    }
                }

                innerHandler = loggingHandler;
            }
        }

        // The validation handler wraps whatever transport and logging chain was built above.
        validationCallback.InnerHandler = innerHandler;
        innerHandler = validationCallback;
        innerHandler = new HttpClientBackoffHandler(innerHandler);
        var httpClient = new HttpClient(innerHandler);

        // HTTP product tokens may not contain spaces, so they are removed from the application
        // name before the header value is built.
        httpClient.DefaultRequestHeaders.UserAgent.Add(
            new ProductInfoHeaderValue(ApplicationName.Replace(" ", ""), ApplicationVersion.ToString()));

        if (credentialsToUse is MailClient.Authentication.OAuth2NetworkCredential oa)
        {
            // For OAuth2 credentials, the Password field carries the access token sent as a Bearer
            // header on every request.
            httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", oa.Password);
        }

        return httpClient;
    }

    /// <summary>
    /// Supplies the window captured at construction as the anchor on which the authentication
    /// session presents its sheet.
    /// </summary>
    private class WebAuthenticationPresentationContextProviding : NSObject, IASWebAuthenticationPresentationContextProviding
    {
        private NSWindow window;

        public WebAuthenticationPresentationContextProviding(NSWindow window)
        {
            this.window = window;
        }
        public NSWindow GetPresentationAnchor(ASWebAuthenticationSession session)
        {
            return window;
        }
    }

    /// <summary>
    /// Returns no credential for the Negotiate scheme, compared case-insensitively, so the handler
    /// cannot use these credentials for it; every other scheme is delegated to the wrapped
    /// credentials.
    /// </summary>
    private class NoNegotiateProxyCredentials(ICredentials credentials) : ICredentials
    {
        public NetworkCredential? GetCredential(Uri uri, string authType)
        {
            if (authType.Equals("Negotiate", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            return credentials.GetCredential(uri, authType);
        }              
    }

    /// <summary>
    /// The transport calls ValidateCertificate during the TLS handshake. On failure it records the
    /// host, certificate and policy errors keyed by the request. SendAsync catches the
    /// HttpRequestException that follows and rethrows it as an UntrustedCertificateException
    /// carrying that record; failures without a record are rethrown unchanged. The entry is removed
    /// in finally. The lock guards the dictionary because callbacks and sends run on different
    /// threads.
    /// </summary>
    private class HttpClientCertificationValidationMessageHandler(
        CertificatePolicyManager certificatePolicyManager)
        : DelegatingHandler
    {
        private readonly Dictionary<HttpRequestMessage, CertificateValidationInfo> certificateValidationInfos = new();

        public bool ValidateCertificate(
            HttpRequestMessage request,
            X509Certificate? certificate,
            X509Chain? chain,
            SslPolicyErrors sslPolicyErrors)
        {
            var host = request.RequestUri?.Host ?? string.Empty;

            // Revocation checking is requested, no extra trusted roots are passed, and no
            // cancellation is possible during this check.
            if (!certificatePolicyManager.ValidateServerCertificate(host,
                    certificate,
                    chain,
                    sslPolicyErrors,
                    [],
                    CancellationToken.None,
                    validateRevocation: true))
            {
                lock (certificateValidationInfos)
                {
                    certificateValidationInfos.Add(request,
                        new CertificateValidationInfo(host,
                            certificate != null ? new X509Certificate2(certificate) : null,
                            sslPolicyErrors));
                }

                return false;
            }

            return true;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
            CancellationToken cancellationToken)
        {
            try
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (HttpRequestException e)
            {
                lock (certificateValidationInfos)
                {
                    if (!certificateValidationInfos.TryGetValue(request, out var validationInfo))
                    {
                        throw;
                    }

                    throw new UntrustedCertificateException("Certificate validation failed.", validationInfo, e);
                }
            }
            finally
            {
                lock (certificateValidationInfos)
                {
                    certificateValidationInfos.Remove(request);
                }
            }
        }
    }

    /// <summary>
    /// Holds the OAuth outcome shared between the thread that produces it and the thread blocked in
    /// WaitForResult. The waiter loops under the monitor while ui is still None. A Set that happens
    /// before Wait starts is therefore seen without needing a pulse.
    /// </summary>
    private class SessionResult
    {
        public OAuthResult? oa;
        public UIResult ui;
        public object locker = new();

        public void Set(UIResult ui, OAuthResult? oa = null)
        {
            this.oa = oa;
            this.ui = ui;

            Signal();
        }

        /// <summary>
        /// A null result maps to Error and any parsed result to Ok.
        /// </summary>
        public void Set(OAuthResult oa)
        {
            this.oa = oa;
            ui = oa is not null ? UIResult.Ok : UIResult.Error;

            Signal();
        }

        /// <summary>
        /// Wakes all waiters so they recheck ui and the token; cancellation uses it without
        /// changing the fields.
        /// </summary>
        public void Signal()
        {
            lock (locker)
            {
                Monitor.PulseAll(locker);
            }
        }

        public void Wait(CancellationToken cancellationToken)
        {
            lock (locker)
            {
                while (ui == UIResult.None && !cancellationToken.IsCancellationRequested)
                {
                    Monitor.Wait(locker);
                }
            }
        }
    }
}
