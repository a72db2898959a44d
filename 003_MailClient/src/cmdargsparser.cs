/*
 * Turns command-line arguments into a single call on the application interface, and also provides
 * helpers that read key/value pairs from an argument list. ProcessCmdArgs finds every known flag
 * first, then tests the flags in a fixed priority order and acts only on the first one present. It
 * returns true whenever a known flag is found, even if that flag's value is missing or no
 * application instance is given. GetValueForKey and its path wrappers find a key and take the next
 * argument, unless that argument looks like another option.
 */
using MailClient.Interop.MailClientApplication;
using MailClient.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MailClient;

public static class CmdArgsParser
{
    public delegate void BeforeCmdExecuteDelegate(IMailClientApplication app);

    /// <summary>
    /// Handles some application command line arguments and performs simple tasks
    /// </summary>
    /// <param name="args"></param>
    /// <param name="appInstance">Use only when using client/server architecture</param>
    /// <param name="beforeCmdExecute">Use only when using client/server architecture</param>
    /// <returns><code>true</code> if command line contains a handled argument; otherwise, <code>false</code></returns>
    /// <remarks>If there are multiple valid arguments, only the first one is processed (in non-random order).</remarks>
    public static bool ProcessCmdArgs(List<string> args, IMailClientApplication? appInstance, BeforeCmdExecuteDelegate? beforeCmdExecute, bool includingMainFormStartupUI)
    {
        // An empty list is never handled.
        if (!args.Any()) return false;

        // Worked out first but used only as the last fallback, after every flag check has failed.
        bool openSingleFile = ShouldOpenSingleFile(args);

        // List.IndexOf uses ordinal, case-sensitive equality and finds only the first occurrence
        // of each flag.
        int mailUrlIndex = args.IndexOf("/mailurl");
        int urlIndex = args.IndexOf("/url");
        int subscribeIndex = args.IndexOf("/subscribe");
        int openIndex = args.IndexOf("/open");
        int mapiSendMailIndex = args.IndexOf("/mapisendmail");
        int newMessageIndex = args.IndexOf(Win7TaskbarUtils.NewMailParameter);
        int newContactIndex = args.IndexOf(Win7TaskbarUtils.NewContactParameter);
        int newEventIndex = args.IndexOf(Win7TaskbarUtils.NewEventParameter);
        int newTaskIndex = args.IndexOf(Win7TaskbarUtils.NewTaskParameter);
        int newNoteIndex = args.IndexOf(Win7TaskbarUtils.NewNoteParameter);
        int newChatMessageIndex = args.IndexOf(Win7TaskbarUtils.NewChatMessageParameter);
        int importIndex = args.IndexOf("/import");

        // Priority follows the order of these checks, not the order of the arguments: for
        // ["/open","a.eml","/url","x"] the /url branch runs.
        if (mailUrlIndex != -1)
        {
            // A flag with no following argument shows an error and still counts as handled.
            if (mailUrlIndex + 1 < args.Count)
            {
                if (appInstance != null)
                {
                    string toMail;
                    if (args[mailUrlIndex + 1].StartsWith("mailto:")) toMail = args[mailUrlIndex + 1].Substring(7);
                    else toMail = args[mailUrlIndex + 1];

                    // Precondition: whenever appInstance is non-null, beforeCmdExecute must also
                    // be non-null, since it is invoked here without a check.
                    beforeCmdExecute.Invoke(appInstance);
                    appInstance.NewMessage(toMail);
                }
            }
            else
            {
                MessageBox.Show(Resources.UI.Forms.InvalidCommandLineParameter);
            }

            return true;
        }

        if (urlIndex != -1)
        {
            if (urlIndex + 1 < args.Count)
            {
                if (appInstance != null)
                {
                    beforeCmdExecute.Invoke(appInstance);
                    appInstance.OpenUrl(args[urlIndex + 1]);
                }
            }
            else
            {
                MessageBox.Show(Resources.UI.Forms.InvalidCommandLineParameter);
            }

            return true;
        }

        if (subscribeIndex != -1)
        {
            if (subscribeIndex + 1 < args.Count)
            {
                if (appInstance != null)
                {
                    // The subscribe branch, like import, calls the instance without running the
                    // before-execute delegate.
                    appInstance.Subscribe(args[subscribeIndex + 1]);
                }
            }
            else
            {
                MessageBox.Show(Resources.UI.Forms.InvalidCommandLineParameter);
            }

            return true;
        }

        if (openIndex != -1)
        {
            if (openIndex + 1 < args.Count)
            {
                if (appInstance != null)
                {
                    beforeCmdExecute.Invoke(appInstance);
                    appInstance.OpenFile(args[openIndex + 1]);
                }
            }
            else
            {
                MessageBox.Show(Resources.UI.Forms.InvalidCommandLineParameter);
            }

            return true;
        }

        if (mapiSendMailIndex != -1)
        {
            if (mapiSendMailIndex + 1 < args.Count)
            {
                if (appInstance != null)
                {
                    beforeCmdExecute.Invoke(appInstance);
                    appInstance.MapiSendMail(args[mapiSendMailIndex + 1]);
                }
            }
            else
            {
                MessageBox.Show(Resources.UI.Forms.InvalidCommandLineParameter);
            }

            return true;
        }

        // The new-item flags take no value; the flag alone triggers the command.
        if (newMessageIndex != -1)
        {
            if (appInstance != null)
            {
                beforeCmdExecute.Invoke(appInstance);
                appInstance.NewMessage(string.Empty);
            }

            return true;
        }

        if (newEventIndex != -1)
        {
            if (appInstance != null)
            {
                beforeCmdExecute.Invoke(appInstance);
                appInstance.NewEvent();
            }

            return true;
        }

        if (newTaskIndex != -1)
        {
            if (appInstance != null)
            {
                beforeCmdExecute.Invoke(appInstance);
                appInstance.NewTask();
            }

            return true;
        }

        if (newContactIndex != -1)
        {
            if (appInstance != null)
            {
                beforeCmdExecute.Invoke(appInstance);
                appInstance.NewContact();
            }

            return true;
        }

        if (newNoteIndex != -1)
        {
            if (appInstance != null)
            {
                beforeCmdExecute.Invoke(appInstance);
                appInstance.NewNote();
            }

            return true;
        }

        if (newChatMessageIndex != -1)
        {
            if (appInstance != null)
            {
                beforeCmdExecute.Invoke(appInstance);
                appInstance.NewChatMessage();
            }
            return true;
        }

        // Startup-UI flags are looked up only when the caller asks for them, and they outrank
        // /import and the single-file fallback.
        var startupUi = includingMainFormStartupUI ? ParseMainFormStartupUI(args) : null;
        if (startupUi.HasValue)
        {
            var uiElement = startupUi.GetValueOrDefault();
            if (appInstance != null)
            {
                beforeCmdExecute.Invoke(appInstance);
                appInstance.NewFormMain(uiElement);
            }
            return true;
        }

        if (importIndex != -1)
        {
            // Import needs two following arguments, the file and then the folder:
            // ["/import","a.pst","Inbox"] has index 0, and 2 < 3 passes.
            if (importIndex + 2 < args.Count)
            {
                if (appInstance != null)
                {
                    appInstance.Import(args[importIndex + 1], args[importIndex + 2]);
                }
            }
            else
            {
                MessageBox.Show(Resources.UI.Forms.InvalidCommandLineParameter);
            }

            return true;
        }

        // Reached only when no flag matched, so a lone existing file path is opened.
        if (openSingleFile)
        {
            if (appInstance != null)
            {
                beforeCmdExecute.Invoke(appInstance);
                appInstance.OpenFile(args[0]);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the first match in this fixed order, so with both the mail and calendar flags
    /// present Mail wins; returns null when none is present.
    /// </summary>
    public static UIElement? ParseMainFormStartupUI(List<string> args)
    {
        if (args.IndexOf(Win7TaskbarUtils.NewMainFormMailParameter) != -1) return UIElement.Mail;
        if (args.IndexOf(Win7TaskbarUtils.NewMainFormCalendarParameter) != -1) return UIElement.Calendar;
        if (args.IndexOf(Win7TaskbarUtils.NewMainFormContactParameter) != -1) return UIElement.Contacts;
        if (args.IndexOf(Win7TaskbarUtils.NewMainFormTaskParameter) != -1) return UIElement.Tasks;
        if (args.IndexOf(Win7TaskbarUtils.NewMainFormAttachmentParameter) != -1) return UIElement.Attachment;
        if (args.IndexOf(Win7TaskbarUtils.NewMainFormNoteParameter) != -1) return UIElement.Notes;
        if (args.IndexOf(Win7TaskbarUtils.NewMainFormChatParameter) != -1) return UIElement.Chat;
        return null;
    }

    /// <summary>
    /// Mainly for taking control of file associations on macOS.
    /// We want to open a single EML file without registering the application to receive it as an argument.
    /// </summary>
    private static bool ShouldOpenSingleFile(IReadOnlyList<string> args)
    {
        // True for exactly one argument that names an existing file; File.Exists is false for
        // directories and for empty or inaccessible paths.
        return args.Count == 1 && System.IO.File.Exists(args[0]);
    }

    public static string GetFullPathForKey(this IList<string> args, string key,
        string defaultValue = null, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
    {
        // Passing no prefixes means a value starting with "/" is accepted, so an absolute Unix
        // path such as /tmp/db is not mistaken for an option.
        string path = args.GetPathForKey(key, defaultValue, comparison);

        // Blank results, including a blank default, are returned unchanged instead of being
        // resolved.
        if (!string.IsNullOrWhiteSpace(path))
        {
            path = PathUtils.GetFullPath(path);
        }

        return path;
    }

    public static string GetPathForKey(this IList<string> args, string key,
        string defaultValue = null, StringComparison comparison = StringComparison.OrdinalIgnoreCase)
        => args.GetValueForKey(key, defaultValue, comparison, []);

    /// <summary>
    /// Public and mutable; GetValueForKey falls back to this when no prefixes are passed, and to an
    /// empty list when this is null.
    /// </summary>
    public static string[] DefaultKeyPrefixes = ["/", "--"];

    public static string GetValueForKey(this IList<string> args, string key,
        string      defaultValue = null,
        StringComparison comparison = StringComparison.OrdinalIgnoreCase,
        string[] keyPrefixes = null)
    {
        // Key matching uses the given comparison, which is case-insensitive by default, unlike the
        // exact IndexOf matching in ProcessCmdArgs.
        int index = args.FindIndex(a => a.Equals(key, comparison));
        if (index != -1 && index + 1 < args.Count)
        {
            string value = args[index + 1];

            // A missing, empty or whitespace value yields the default.
            if (value is not null && !string.IsNullOrWhiteSpace(value))
            {
                keyPrefixes ??= DefaultKeyPrefixes ?? [];
                foreach (var prefix in keyPrefixes)
                {
                    // With the default prefixes, ["--db","--verbose"] returns the default for the
                    // key --db, because the next item is another option.
                    if (value.StartsWith(prefix))
                    {
                        return defaultValue; // this is not a value, this is something else
                    }
                }

                return value;
            }
        }

        return defaultValue;
    }


    /// <summary>
    /// Returns the position of the first element that matches the predicate, or -1 when none does;
    /// IList has no built-in predicate search.
    /// </summary>
    private static int FindIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
    {
        int i = 0;
        foreach (T t in source)
        {
            if (predicate(t))
                return i;
            i++;
        }
        return -1;
    }
}
