/*
 * Exposes the running client's commands to outside callers: creating items, opening files and
 * URLs, backup, theme picking and import. Most commands go through GetMainInvokeControl. It raises
 * ApiInvoke and returns null until EnableMainFormCalls has run, so calls that arrive earlier are
 * dropped. Otherwise the work is queued onto the invoke form's UI thread and the method returns at
 * once. OAuth URLs may be handed to another instance registered with a different database
 * location, and the picker methods return tasks that UI callbacks complete later.
 */
using MailClient.Accounts;
using MailClient.Interop.MailClientApplication;
using MailClient.UI.Forms;
using MailClient.UI.Themes.ThemeControlPicker;
using MailClient.UI;
using System;
using System.Linq;
using System.Windows.Forms;
using MailClient.UI.Notifications;
using MailClient.Common.UI;
using MailClient.Utils;
using System.Threading.Tasks;
using System.Web;
using MailClient.Common.UI.Themes;
using MailClient.Protocols;
using TextHelpers = MailClient.Utils.TextHelpers;

namespace MailClient;

/// <summary>
/// Deriving from MarshalByRefObject lets remote callers use an instance by reference rather than by
/// copy.
/// </summary>
public class MailClientApplication : MarshalByRefObject, IMailClientApplication, IDisposable
{
    /// <summary>
    /// One value per process, created when the type is initialised and shared by all instances, so
    /// callers can tell running processes apart.
    /// </summary>
    private static readonly string instanceHash = Guid.NewGuid().ToString();
    /// <summary>
    /// Set by EnableMainFormCalls and never reset here; until then GetMainInvokeControl returns
    /// null.
    /// </summary>
    private static bool mainFormCallsEnabled = false;

    public MailClientApplication()
    {
    }

    public void Dispose()
    {
    }

    public int ProcessId()
    {
        OnApiInvoke();
        return System.Diagnostics.Process.GetCurrentProcess().Id;
    }

    private static EventHandler<EventArgs> apiInvoke;
    private static object                  invokeLock = new();

    /// <summary>
    /// The custom accessors take the same lock that OnApiInvoke holds while raising, so subscribing
    /// or unsubscribing cannot interleave with a raise.
    /// </summary>
    internal static event EventHandler<EventArgs> ApiInvoke
    {
        add
        {
            lock (invokeLock)
                apiInvoke += value;
        }
        remove
        {
            lock (invokeLock)
                apiInvoke -= value;
        }
    }

    internal static void EnableMainFormCalls()
    {
        mainFormCallsEnabled = true;
    }

    private void OnApiInvoke()
    {
        // Handlers run while the lock is held, so a handler that blocks also holds up API calls on
        // other threads and any add or remove.
        lock (invokeLock)
            if (apiInvoke != null)
                apiInvoke(this, EventArgs.Empty);
    }

    public string GetInstanceHash()
    {
        OnApiInvoke();
        return instanceHash;
    }

    public void NewMessage(string mailto)
    {
        if (GetMainInvokeControl() is not { } form) return;
        // Any "mailto:" prefix is stripped before the address text reaches the new message form.
        form.SafeBeginInvoke(() => UIUtils.ShowNewMessage(TextHelpers.RemovePrefix(mailto, "mailto:")));
    }

    public void NewEvent()
    {
        if (GetMainInvokeControl() is not { } form) return;
        form.SafeBeginInvoke(() => UIUtils.ShowNewEvent());
    }

    public void NewTask()
    {
        if (GetMainInvokeControl() is not { } form) return;
        form.SafeBeginInvoke(() => UIUtils.ShowNewTask());
    }

    public void NewContact()
    {
        if (GetMainInvokeControl() is not { } form) return;
        form.SafeBeginInvoke(() => UIUtils.ShowNewContact());
    }

    public void NewNote()
    {
        if (GetMainInvokeControl() is not { } form) return;
        form.SafeBeginInvoke(() => UIUtils.ShowNewNote());
    }

    public void NewChatMessage()
    {
        // Without the chat feature in the branding flags, the call returns before ApiInvoke is
        // even raised.
        if (BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat) == false) return;
        if (GetMainInvokeControl() is not { } form) return;
        Marshalling.SafeBeginInvoke(form, () => UIUtils.ShowNewChatMessage(Program.Context.MainForm as formMain));
    }

    public void OpenFile(string filename)
    {
        if (GetMainInvokeControl() is not { } form) return;
        Marshalling.SafeBeginInvoke(form, () => UIUtils.OpenFile(filename));
    }

    public void OpenFiles(string[] filenames)
    {
        if (GetMainInvokeControl() is not { } form) return;
        Marshalling.SafeBeginInvoke(form, () => UIUtils.OpenFiles(filenames));
    }

    public void OpenMessage(string filename)
    {
        if (GetMainInvokeControl() is not { } form) return;
        Marshalling.SafeBeginInvoke(form, () => UIUtils.OpenMessage(filename));
    }

    public void MapiSendMail(string filename)
    {
        if (GetMainInvokeControl() is not { } form) return;
        Marshalling.SafeBeginInvoke(form, () => UIUtils.MapiSendMail(filename));
    }

    public void NewFormMain(UIElement uiElement)
    {
        var form = GetMainInvokeControl();
        if (form is not { } f) return;
        // The same invoke form is passed to CreateMainFormWithStartupUI, and the form it creates
        // is restored.
        Marshalling.SafeBeginInvoke(f, () => CommonUIUtils.Restore(Program.CreateMainFormWithStartupUI(form, uiElement)));
    }

    public void Activate()
    {
        if (GetMainInvokeControl() == null)
            return;

        // Unlike the other UI commands, this runs on the calling thread instead of being queued to
        // the invoke form.
        UIUtils.ActivateApplication();
    }

    public void OpenUrl(string uriString)
    {
        OnApiInvoke();

        if (Uri.TryCreate(uriString, UriKind.Absolute, out var uri))
        {
            if (uri.PathAndQuery.StartsWith("/oauth") || uri.Host == "oauth")
            {
                if (ForwardOAuthRequestToAnotherInstance(uriString) == false)
                {
                    InteractionController.ProcessOAuthUri(uri);
                }
            }
        }
    }

    /// <summary>
    /// Returns true only after the URL has been sent to a connected instance whose registered
    /// location differs, ignoring case, from this instance's database location. With no
    /// registration, the same location or no connection, the caller handles the URL locally.
    /// </summary>
    protected bool ForwardOAuthRequestToAnotherInstance(string url)
    {
        string registeredUri = Integration.GetRegisteredApplicationUri();
        if (registeredUri != null && !Program.DbLocation.Equals(registeredUri, StringComparison.InvariantCultureIgnoreCase))
        {
            using var proxy = MailClient.Interop.MailClientApplication.MailClientApplicationClient.ConnectToPreviousInstance(registeredUri);
            if (proxy != null)
            {
                proxy.OpenUrl(url);
                return true;
            }
        }

        return false;
    }

    public void Subscribe(string url)
    {
        OnApiInvoke();

        try
        {
            InternetCalendars.Subscribe((AccountManager)Program.AccountManager, url);
        }
        catch (Exception ex)
        {
            // Failures are shown to the user as the full exception text instead of propagating to
            // the caller.
            Common.UI.MessageBox.Show(ex.ToString(), Resources.UI.Forms.SubscribeTitle);
        }
    }

    public void StartBackup()
    {
        // Uses the invoke form directly, so this neither waits for EnableMainFormCalls nor raises
        // ApiInvoke. On the UI thread, a new BackupTask is scheduled only when none is reported
        // running.
        Marshalling.InvokeForm.SafeBeginInvoke(() =>
        {
            if (Program.Scheduler.IsTaskTypeRunning<BackupTask>() == false)
            {
                Program.Scheduler.ScheduleTask(new BackupTask(DateTime.MinValue, Program.BackupManager));
            }
        });
    }

    public void OpenCustomUrl(string url)
    {
        // Any failure, including a malformed URL rejected by the Uri constructor, is swallowed and
        // the call does nothing.
        try
        {
            Uri uri = new Uri(url);
            string action = uri.LocalPath.Trim('/');
            if (action.IsNullOrEmpty())
            {
                action = uri.Host;
            }

            // Templated Share Example
            // app://share?file=%file%&text=%text%&url=%url%&activate=false
            if (action == "share")
            {
                var queryString = HttpUtility.ParseQueryString(uri.Query);
                // Only the first activate value counts, and activation is on when the value is
                // absent.
                string activate = queryString.GetValues("activate")?.FirstOrDefault() ?? "true";
                var files = queryString.GetValues("file");
                // Text wins over url, and only the first value becomes the body.
                var body = queryString.GetValues("text") ?? queryString.GetValues("url");

                if (!files.IsNullOrEmpty() || !body.IsNullOrEmpty())
                {
                    if (GetMainInvokeControl() is not { } form) return;
                    Marshalling.SafeBeginInvoke(form, () =>
                    {
                        // Create New Message if body or files are not empty
                        var newMessageFormSendMail =
                            UIUtils.ShowNewMessage(body.IsNullOrEmpty() ? string.Empty : "mailto:?body=" + Uri.EscapeDataString(body[0]));
                        if (!files.IsNullOrEmpty())
                        {
                            newMessageFormSendMail?.AddAttachmentsSafe(files ?? []);
                        }

                        // Activate the application if requested, default is true
                        if (activate.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                            UIUtils.ActivateApplication();
                    });
                }
            }

            // Unknown actions match none of these checks and do nothing.
            if (action == "activate")
            {
                UIUtils.ActivateApplication();
            }

            if (action == "backup")
            {
                StartBackup();
            }
        }
        catch
        {
        }
    }

    protected Control GetMainInvokeControl()
    {
        OnApiInvoke();

        if (mainFormCallsEnabled == false)
            return null;

        return Marshalling.InvokeForm;
    }

    public string Ping()
    {
        // Returns a fixed reply and raises no ApiInvoke, so a caller can check that the instance
        // responds.
        return "pong";
    }

    /// <summary>
    /// Acts only when the notifier's current presenter is a SystemNotificationPresenter; otherwise
    /// the arguments are ignored.
    /// </summary>
    public void ProcessToastNotification(string args)
    {
        (Notifier.Instance.GetPresenter() as SystemNotificationPresenter)?.ProcessArgs(args);
    }

    public void ApplyTheme(string themeFile)
    {
        try
        {
            if (GetMainInvokeControl() is not { } mainForm) return;
            mainForm.SafeBeginInvoke(() =>
            {
                // The theme file is read inside the queued work, after this method has returned.
                var serializableColorTheme = SerializableColorTheme.LoadFromFile(themeFile);
                ThemeManager.Instance.SetActiveColorTheme(serializableColorTheme);
            });
        }
        catch
        {
        }
    }

    public Task<string> PickThemeGroup()
    {
        // Continuations run asynchronously, so code awaiting the result does not resume inline on
        // the UI thread inside the picker callback.
        var tcs = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        try
        {
            // When main-form calls are not yet enabled, the returned task never completes.
            if (GetMainInvokeControl() is not { } mainForm) return tcs.Task;

            mainForm.SafeBeginInvoke(() =>
            {
                UIUtils.ActivateApplication();
                ThemeControlPicker.StartPick(type =>
                {
                    // Guards against the picker reporting more than once, because SetResult throws
                    // on a task that is already complete.
                    if (!tcs.Task.IsCompleted)
                        tcs.SetResult(type);
                });
            });
        }
        catch
        {
        }

        return tcs.Task;
    }

    public Task<nint> PickControl()
    {
        var tcs = new TaskCompletionSource<nint>(TaskCreationOptions.RunContinuationsAsynchronously);
        try
        {
            if (GetMainInvokeControl() is not { } mainForm) return tcs.Task;

            mainForm.SafeBeginInvoke(() =>
            {
                // Handle the picking control on the main thread
                var filter = new ThemePickerMessageFilter();
                Application.AddMessageFilter(filter);
                // Both outcomes remove the filter first, so picking ends after one cancel or one
                // pick.
                filter.ExitNeeded += (s, e) =>
                {
                    Application.RemoveMessageFilter(filter);
                    tcs.SetCanceled();
                };
                filter.Pick += (s, e) =>
                {
                    Application.RemoveMessageFilter(filter);

                    // A pick over no control completes with a zero handle instead of failing.
                    if (e.Control == null)
                    {
                        tcs.SetResult(nint.Zero);
                        return;
                    }

                    tcs.SetResult(e.Control.Handle);
                };
            });
        }
        catch (Exception ex)
        {
            // Only exceptions raised before the work is queued land here, and the task then
            // faults.
            tcs.SetException(ex);
        }

        return tcs.Task;
    }

    public void Import(string file, string folder)
    {
        if (GetMainInvokeControl() is not { } form) return;
        // The folder argument is resolved through the account manager on the UI thread when the
        // queued work runs.
        Marshalling.SafeBeginInvoke(form, () => UIUtils.Import(file, Program.AccountManager.GetFolder(folder)));
    }
}
