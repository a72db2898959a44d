using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using MailClient.ErrorReporter;
using MailClient.Logging;
using MailClient.Utils;

namespace MailClient.UI.Backup;

public class BackupManager
{
    private readonly string brandName;
    private readonly string applicationExecutablePath;
    private readonly string taskName;
    private const string BackupTaskSetupVersionRegistryKey = nameof(BackupTaskSetupVersion);
    private readonly IErrorReporterFactory errorReporterFactory;

    private const string DbBackupRelativePath = "Backup.app";

    public BackupManager(string brandName, string applicationExecutablePath, IErrorReporterFactory errorReporterFactory)
    {
        this.brandName = brandName;
        this.applicationExecutablePath = applicationExecutablePath;
        this.errorReporterFactory = errorReporterFactory;
        // If the SID lookup throws, the error is reported silently and sid stays empty, so brand
        // "X" yields the task name "X Database Backup ()".
        string sid = string.Empty;
        try
        {
            sid = Utils.Utils.GetCurentUserSID();
        }
        catch (Exception ex)
        {
            errorReporterFactory.Create().ReportException(ex, ReporterMode.Silently);
        }

        taskName = brandName + " Database Backup (" + sid + ")";
        if (BackupEnabled && !RuntimeInformation.IsOSPlatform(OSPlatform.OSX) && BackupTaskSetupVersion < new Version("8.0.0.0"))
        {
            ScheduleBackup();
        }
    }

    private string GetOldTaskName()
    {
        return brandName + " Database Backup";
    }

    public string BackupLastDate
    {
        get
        {
            // When the key is unset, the localized "never backed up" text is returned in place of
            // a date.
            return RegistrySettings.GetValue("BackupLastDate", MailClient.Resources.UI.Forms.NeverBackedUp);
        }
        set
        {
            RegistrySettings.SetValue("BackupLastDate", value);
        }
    }

    public string BackupTargetDirectory
    {
        get
        {
            // When the key is unset, the default is a folder named after the brand inside the
            // user's Documents folder.
            string defaultValue = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), brandName);
            return RegistrySettings.GetValue("BackupTargetDirectory", defaultValue);
        }
        set
        {
            RegistrySettings.SetValue("BackupTargetDirectory", value);
        }
    }

    public int BackupFrequency
    {
        get
        {
            // Defaults to 3 when unset; ScheduleBackup casts this to Frequency, and a value that
            // matches no case in its switch schedules nothing.
            return RegistrySettings.GetValue("BackupFreq", 3);
        }
        set
        {
            RegistrySettings.SetValue("BackupFreq", value);
        }
    }

    public int BackupPreserveCount
    {
        get
        {
            // Defaults to 1 when unset.
            return RegistrySettings.GetValue("BackupPreserveNumber", 1);
        }
        set
        {
            RegistrySettings.SetValue("BackupPreserveNumber", value);
        }
    }

    public bool BackupEnabled
    {
        get
        {
            // Any positive stored integer counts as enabled, while the setter only ever writes 1
            // or 0.
            return RegistrySettings.GetValue("BackupIsEnabled", 0) > 0;
        }
        set
        {
            RegistrySettings.SetValue("BackupIsEnabled", value ? 1 : 0);
        }
    }

    public Version BackupTaskSetupVersion
    {
        get
        {
            string objValue = RegistrySettings.GetValue(BackupTaskSetupVersionRegistryKey, string.Empty);
            if (Version.TryParse(objValue, out Version version))
            {
                return version;
            }
            return new Version("0.0.0.0");
        }
        set
        {
            RegistrySettings.SetValue(BackupTaskSetupVersionRegistryKey, value.ToString());
        }
    }

    /// <summary>
    /// Exceptions are reported silently and not rethrown, so a failed restore launch leaves the
    /// caller running normally.
    /// </summary>
    public void ExecuteRestore()
    {
        try
        {
            Log.WriteLine("Executing restore");
            string exePath = Utils.Integration.BundlePath;
            // Not silent and with -executeClient, this gives "/dbbackup -restore -executeClient".
            string[] arguments = GetRestoreArguments(false, true);
            DoExecuteRestore(exePath, arguments);
        }
        catch (Exception ex)
        {
            Program.ErrorReporterFactory.Create().ReportException(ex, ReporterMode.Silently);
        }
    }

    private string BackupToolDirectory
    {
        get
        {
            // Climbs two levels from the running executable, so a process path of
            // /A/Contents/MacOS/App resolves to /A/Contents/Helpers.
            return Path.GetFullPath(Path.Combine(Environment.ProcessPath, "..", "..", "Helpers"));
        }
    }
    
    public void ScheduleBackup()
    {
        string relativePath = Path.Combine(DbBackupRelativePath, "Contents/MacOS/Backup");
        string fullPath = Path.Combine(BackupToolDirectory, relativePath);
        if (!BackupEnabled)
        {
            // With backup disabled, every launch agent for this helper path is removed and no new
            // schedule is written.
            Utils.Integration.RemoveAllLaunchAgentsForFilename(fullPath, true);
            return;
        }

        string label = Utils.Integration.BackupBundleIdentifier;
        Frequency frequency = (Frequency)BackupFrequency;

        // Silent and without -executeClient, this gives "/dbbackup -backup -silence".
        string[] arguments = GetBackupArguments(true, false);

        DateTime now = DateTime.Now;
        // The first run is one minute from now while the option key is held, otherwise 10:00 today
        // in local time.
        DateTime date = UIUtils.IsOptionPressed ? DateTime.Now.AddMinutes(1) : new DateTime(now.Year, now.Month, now.Day, 10, 0, 0);
        switch (frequency)
        {
            case Frequency.Day1:
                Utils.Integration.RunEveryDay(label, fullPath, arguments, date);
                break;
            case Frequency.Day3:
                Utils.Integration.RunEveryNthDay(label, fullPath, 3, arguments, date);
                break;
            case Frequency.Week1:
                Utils.Integration.RunEveryNthWeek(label, fullPath, arguments, 1, date);
                break;
            case Frequency.Week2:
                Utils.Integration.RunEveryNthWeek(label, fullPath, arguments, 2, date);
                break;
            case Frequency.Month1:
                Utils.Integration.RunEveryMonth(label, fullPath, arguments, date);
                break;
            case Frequency.Month2:
                Utils.Integration.RunEveryNthMonth(label, fullPath, arguments, 2, date);
                break;
            case Frequency.Month3:
                Utils.Integration.RunEveryNthMonth(label, fullPath, arguments, 3, date);
                break;
            case Frequency.Month6:
                Utils.Integration.RunEveryNthMonth(label, fullPath, arguments, 6, date);
                break;
        }
    }

    public void DoExecuteRestore(string path, string[] arguments)
    {
        // Passing this process's id makes the helper start only after the mail client has exited.
        Utils.Integration.LaunchApplicationWhenProcessTerminates(Environment.ProcessId, path, arguments);
    }

    private string[] GetBackupArguments(bool silent, bool executeMailClient)
    {
        return new List<string>()
            .AddIf(true, "/dbbackup")
            .AddIf(true, "-backup")
            .AddIf(silent, "-silence")
            .AddIf(executeMailClient, "-executeClient")
            .ToArray();
    }

    private string[] GetRestoreArguments(bool silent, bool executeMailClient)
    {
        return new List<string>()
            .AddIf(true, "/dbbackup")
            .AddIf(true, "-restore")
            .AddIf(silent, "-silence")
            .AddIf(executeMailClient, "-executeClient")
            .ToArray();
    }

    private int GetDayOfMonth()
    {
        return 1;
    }
}

internal static class ListHelper
{
    /// <summary>
    /// Adds value only when condition is true and returns the same list, so calls can be chained as
    /// in the argument builders above.
    /// </summary>
    public static List<T> AddIf<T>(this List<T> list, bool condition, T value)
    {
        if (condition)
        {
            list.Add(value);
        }

        return list;
    }
}
