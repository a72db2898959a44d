/*
 * Exposes the application's stored settings to the UI as static properties, each one reading from
 * and writing to the single settings object held by the program. Most toggle-style setters write
 * only when the value actually changes, and then raise a matching static event with a null sender
 * so that subscribed views can refresh. The archiving setters instead force an immediate save on
 * every assignment. Storage paths choose between a legacy data root and the current one by
 * checking which database files exist on disk. LoadCommonUISettings connects the shared UI
 * settings to the program settings, and the signing defaults also rewrite the existing per-address
 * presets of every account that can send.
 */
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Settings;
using MailClient.Utils;
using MailClient.Security;
using MailClient.UI.Notifications;


using System;
using System.CodeDom.Compiler;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MailClient.UI;

public static class CommonSettings
{
    /// <summary>
    /// Null until DoNotPersistMailBodies is first read. After that it holds the registry value for
    /// the rest of the process, so later registry changes are not seen.
    /// </summary>
    private static bool? doNotPersistMailBodies;

    /// <summary>
    /// Copies the stored custom colours into the shared UI settings, then subscribes so that
    /// changes made there are written back. Call it only once: a second call adds a second
    /// subscription, and every change is then written twice.
    /// </summary>
    public static void LoadCommonUISettings()
    {
        CommonUISettings.SerializedCustomColors = MailClient.Program.Settings.SerializedCustomColors;

        CommonUISettings.SettingsChanged += CommonSettings_SettingsChanged;
    }

    private static void CommonSettings_SettingsChanged(object? sender, CommonUISettings.SettingsChangedEventArgs e)
    {
        // Forwards each key and value changed in the shared UI settings into the program settings
        // under the same key, with no check on the key here.
        MailClient.Program.Settings.SetDynamicKeyValueUnsafe(e.Key, e.Value);
    }

    public static bool ShowLocalFolders
    {
        get
        {
            return MailClient.Program.Settings.ShowLocalFolders;
        }
        set
        {
            // The folder toggles all follow this pattern. Assigning the current value does
            // nothing, so the event fires only on a real change and never on a redundant
            // assignment.
            if (ShowLocalFolders != value)
            {
                MailClient.Program.Settings.ShowLocalFolders = value;

                ShowLocalFoldersChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowLocalFoldersChanged;

    public static bool ShowFavoriteFolders
    {
        get
        {
            // This property is backed by the ShowGlobalFolders setting, not by a setting named
            // after favorites.
            return MailClient.Program.Settings.ShowGlobalFolders;
        }
        set
        {
            if (ShowFavoriteFolders != value)
            {
                MailClient.Program.Settings.ShowGlobalFolders = value;

                ShowFavoriteFoldersChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowFavoriteFoldersChanged;

    public static bool ShowSearchFolders
    {
        get
        {
            return MailClient.Program.Settings.ShowSearchFolders;
        }
        set
        {
            if (ShowSearchFolders != value)
            {
                MailClient.Program.Settings.ShowSearchFolders = value;

                ShowSearchFoldersChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowSearchFoldersChanged;

    public static bool ShowCategoryFolders
    {
        get
        {
            return MailClient.Program.Settings.ShowCategoryFolders;
        }
        set
        {
            if (ShowCategoryFolders != value)
            {
                MailClient.Program.Settings.ShowCategoryFolders = value;

                ShowCategoryFoldersChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowCategoryFoldersChanged;

    public static bool ShowNotesCategoryFolders
    {
        get
        {
            return MailClient.Program.Settings.ShowCategoryFoldersNotes;
        }
        set
        {
            if (ShowNotesCategoryFolders != value)
            {
                MailClient.Program.Settings.ShowCategoryFoldersNotes = value;

                ShowNotesCategoryFoldersChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowNotesCategoryFoldersChanged;

    public static bool ShowInboxesFolder
    {
        get
        {
            return MailClient.Program.Settings.ShowInboxesFolder;
        }
        set
        {
            if (ShowInboxesFolder != value)
            {
                MailClient.Program.Settings.ShowInboxesFolder = value;

                ShowInboxesFolderChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowInboxesFolderChanged;

    public static bool ShowOperationsOnSendAndReceive => MailClient.Program.Settings.ShowOperationsOnSendAndReceive;

    public static bool AutomaticArchivingEnabled
    {
        get
        {
            return MailClient.Program.Settings.AutomaticArchivingEnabled;
        }
        set
        {
            // Unlike the folder toggles, the archiving settings raise no event. They call
            // ForceSave after every assignment, even when the value is unchanged, so each one is
            // written out at once.
            MailClient.Program.Settings.AutomaticArchivingEnabled = value;
            MailClient.Program.Settings.ForceSave();
        }
    }

    public static bool AskBeforeArchiving
    {
        get
        {
            return MailClient.Program.Settings.AskBeforeArchiving;
        }
        set
        {
            MailClient.Program.Settings.AskBeforeArchiving = value;
            MailClient.Program.Settings.ForceSave();
        }
    }

    public static int ArchivingInterval
    {
        get
        {
            return MailClient.Program.Settings.ArchivingInterval;
        }
        set
        {
            MailClient.Program.Settings.ArchivingInterval = value;
            MailClient.Program.Settings.ForceSave();
        }
    }

    public static int ArchiveOlderThan
    {
        get
        {
            return MailClient.Program.Settings.ArchiveOlderThan;
        }
        set
        {
            MailClient.Program.Settings.ArchiveOlderThan = value;
            MailClient.Program.Settings.ForceSave();
        }
    }

    public static DateTime LastArchivingCompleted
    {
        get
        {
            // The stored ticks are always read back as UTC. A stored 0 gives DateTime.MinValue
            // with UTC kind.
            return new DateTime(MailClient.Program.Settings.LastArchivingCompleted, DateTimeKind.Utc);
        }
        set
        {
            // Only Ticks are kept and the Kind is dropped, so a local-time value would come back
            // labelled UTC with the same clock reading. Pass UTC values if they must round-trip.
            MailClient.Program.Settings.LastArchivingCompleted = value.Ticks;
            MailClient.Program.Settings.ForceSave();
        }
    }

    public static bool IncludeArchiveInSearch
    {
        get
        {
            return MailClient.Program.Settings.IncludeArchiveInSearch;
        }
        set
        {
            MailClient.Program.Settings.IncludeArchiveInSearch = value;
            MailClient.Program.Settings.ForceSave();
        }
    }

    public static string LastSaveDirectory
    {
        get
        {
            string text = MailClient.Program.Settings.SaveDialogDirectory;
            // Falls back to the user's Documents folder when nothing was stored or when the stored
            // folder no longer exists.
            if (text != string.Empty && Directory.Exists(text))
            {
                return text;
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
        set
        {
            string path = value;
            // If a PathTooLongException occurs, the raw value is stored unchanged. Other
            // exceptions from GetFullPath, such as those for a null or empty path, reach the
            // caller.
            try
            {
                path = Path.GetFullPath(value);
                // Either a folder or a file path is accepted. A path that is not an existing
                // directory is treated as a file and reduced to its parent, so C:\Docs\report.pdf
                // is stored as C:\Docs. A root path that does not exist makes GetDirectoryName
                // return null, which is stored as an empty string, and the getter then falls back
                // to Documents.
                if (!Directory.Exists(path))
                {
                    path = Path.GetDirectoryName(path);
                }
            }
            catch (PathTooLongException)
            {
            }
            MailClient.Program.Settings.SaveDialogDirectory = path ?? string.Empty;
        }
    }

    /// <summary>
    /// The preview location is the brand name plus " Preview" under the data root chosen by
    /// ApplicationDataFolder, so it moves to the legacy root together with the main database.
    /// </summary>
    public static string PreviewDBLocation => Path.Combine(ApplicationDataFolder, BrandingUtils.BrandName + " Preview");

    public static string PreviewDBLocationLocal => Path.Combine(LocalApplicationDataFolder, BrandingUtils.BrandName + " Preview");

    /// <summary>
    /// Unlike the fallback and local variants, this path comes from the default profile and not
    /// from the data-folder rules below.
    /// </summary>
    public static string DefaultDBLocation => MailClient.Accounts.ProfileManager.Instance.GetDefaultProfile().Path;

    public static string DefaultDBLocationFallbaack => Path.Combine(ApplicationDataFolder, BrandingUtils.BrandName);

    public static string DefaultDBLocationLocal => Path.Combine(LocalApplicationDataFolder, BrandingUtils.BrandName);

    private static string ApplicationDataFolder
    {
        get
        {
            // The legacy root is used only when its brand folder exists and also contains
            // main.dat, so an empty leftover legacy folder does not redirect the database.
            // Otherwise the native support directory is used.
            if (!Directory.Exists(ObsoleteDBLocation) || !File.Exists(Path.Combine(ObsoleteDBLocation, "main.dat")))
            {
                return NativeApplicationDataFolder;
            }
            return ObsoleteApplicationDataFolder;
        }
    }

    private static string LocalApplicationDataFolder
    {
        get
        {
            // The local variant only checks that the legacy local brand folder exists, with no
            // main.dat test. Otherwise it returns NativeApplicationDataFolder.
            if (!Directory.Exists(ObsoleteDBLocationLocal))
            {
                return NativeApplicationDataFolder;
            }
            return ObsoleteLocalApplicationDataFolder;
        }
    }

    /// <summary>
    /// Both native properties resolve to the same application support directory, so the roaming and
    /// local roots coincide unless a legacy folder is found.
    /// </summary>
    private static string NativeApplicationDataFolder => Integration.ApplicationSupportDirectory;

    private static string NativeLocalApplicationDataFolder => Integration.ApplicationSupportDirectory;

    private static string ObsoleteApplicationDataFolder => Integration.LegacyApplicationData;

    private static string ObsoleteLocalApplicationDataFolder => Integration.LegacyLocalApplicationData;

    private static string ObsoleteDBLocation => Path.Combine(ObsoleteApplicationDataFolder, BrandingUtils.BrandName);

    private static string ObsoleteDBLocationLocal => Path.Combine(ObsoleteLocalApplicationDataFolder, BrandingUtils.BrandName);

    private static string ObsoletePreviewDBLocation => Path.Combine(ObsoleteApplicationDataFolder, BrandingUtils.BrandName + " Preview");

    private static string ObsoletePreviewDBLocationLocal => Path.Combine(ObsoleteLocalApplicationDataFolder, BrandingUtils.BrandName + " Preview");

    public static string LogLocation
    {
        get
        {
            // Passes "<data store location>/Logs" to the settings lookup as its default value. A
            // null result is turned into an empty string rather than returned.
            return MailClient.Program.Settings.GetLoggingDirectory(Path.Combine(MailClient.Program.DataStore.Location, "Logs")) ?? string.Empty;
        }
    }

    public static bool ShowTeamChatInLeftSpine
    {
        get
        {
            // The branding feature flag only supplies the default value that is handed to the
            // settings lookup.
            bool defaultValue = (BrandingUtils.Features & ApplicationFeatures.ShowTeamChatInLeftSpine) != 0;
            return MailClient.Program.Settings.GetShowTeamChatInLeftSpine(defaultValue);
        }
    }

    public static bool ShowFileSyncInLeftSpine
    {
        get
        {
            bool defaultValue = (BrandingUtils.Features & ApplicationFeatures.ShowFileSyncInLeftSpine) != 0;
            return MailClient.Program.Settings.GetShowFileSyncInLeftSpine(defaultValue);
        }
    }

    internal const string UseAvatarLookupSettingsKey = "UseAvatarLookup";

    internal const string ShowMonogramAvatarsSettingsKey = "ShowMonogramAvatars";

    public static event EventHandler UseAvatarLookupChanged;

    public static bool UseAvatarLookup
    {
        get
        {
            return MailClient.Program.Settings.UseAvatarLookup;
        }
        set
        {
            bool useAvatarLookup = UseAvatarLookup;
            if (value != useAvatarLookup)
            {
                MailClient.Program.Settings.UseAvatarLookup = value;
                UseAvatarLookupChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowMonogramAvatarsChanged;

    public static bool ShowMonogramAvatars
    {
        get
        {
            return MailClient.Program.Settings.ShowMonogramAvatars;
        }
        set
        {
            bool showMonogramAvatars = ShowMonogramAvatars;
            if (value != showMonogramAvatars)
            {
                MailClient.Program.Settings.ShowMonogramAvatars = value;
                ShowMonogramAvatarsChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static MainToolbarAlignment ToolbarAlignment_Main
    {
        get
        {
            // Any stored text other than exactly "left", including null or "Left", is read as
            // Center.
            if (!(MailClient.Program.Settings.ToolbarAlignmentMain == "left"))
            {
                return MainToolbarAlignment.Center;
            }
            return MainToolbarAlignment.Left;
        }
        set
        {
            // This relies on Left being 0 in MainToolbarAlignment. The value 0 is stored as
            // "left", and every other value, including undefined casts, is stored as "center".
            MailClient.Program.Settings.ToolbarAlignmentMain = ((value != 0) ? "center" : "left");
        }
    }

    public static MainToolbarAlignment ToolbarAlignment_Other
    {
        get
        {
            if (!(MailClient.Program.Settings.ToolbarAlignmentOther == "left"))
            {
                return MainToolbarAlignment.Center;
            }
            return MainToolbarAlignment.Left;
        }
        set
        {
            MailClient.Program.Settings.ToolbarAlignmentOther = ((value != 0) ? "center" : "left");
        }
    }

    public static StartupSection GoOnStartup
    {
        get
        {
            // The stored integer is cast without a range check, so a value outside StartupSection
            // comes back as an undefined enum member.
            return (StartupSection)MailClient.Program.Settings.GoOnStartup;
        }
        set
        {
            MailClient.Program.Settings.GoOnStartup = (int)value;
        }
    }

    public static bool EncryptByDefault
    {
        get
        {
            return MailClient.Program.Settings.EncryptByDefault;
        }
        set
        {
            MailClient.Program.Settings.EncryptByDefault = value;
            // Besides storing the new default, each of the three signing defaults pushes the same
            // flag into every existing per-address preset of the accounts that can send. The
            // lambda captures the new value.
            UpdateAccountsSigningConfiguration((SigningEncryptionPreset preset) => preset.WithEncryptMessages(value));
        }
    }

    public static bool SignByDefault
    {
        get
        {
            return MailClient.Program.Settings.SignByDefault;
        }
        set
        {
            MailClient.Program.Settings.SignByDefault = value;
            UpdateAccountsSigningConfiguration((SigningEncryptionPreset preset) => preset.WithSignMessages(value));
        }
    }

    public static bool IncludeCertificatesByDefault
    {
        get
        {
            return MailClient.Program.Settings.IncludeCertificatesByDefault;
        }
        set
        {
            MailClient.Program.Settings.IncludeCertificatesByDefault = value;
            UpdateAccountsSigningConfiguration((SigningEncryptionPreset preset) => preset.WithIncludeCertificates(value));
        }
    }

    /// <summary>
    /// Applies a transform to every stored signing and encryption preset of the accounts that can
    /// send. The accounts are filtered and copied into a list before any preset is replaced.
    /// Addresses that have no preset are skipped rather than given a new one. For example, setting
    /// SignByDefault to true replaces each existing preset p with p.WithSignMessages(true) through
    /// SetSigningEncryptionPreset.
    /// </summary>
    public static void UpdateAccountsSigningConfiguration(Func<SigningEncryptionPreset, SigningEncryptionPreset> getPreset)
    {
        foreach (MailAccount item in (from ma in MailClient.Program.AccountManager.Accounts.OfType<MailAccount>()
                                      where ma.CanSend
                                      select ma).ToList())
        {
            foreach (MailClient.Mail.MailAddress mailAddress in item.MailAddresses)
            {
                // An address with no entry in the dictionary yields null here, and the check below
                // then skips that address.
                SigningEncryptionPreset signingEncryptionPreset = (item.MailConfiguration.SigningEncryptionPresets.ContainsKey(mailAddress.Address) ? item.MailConfiguration.SigningEncryptionPresets[mailAddress.Address] : null);
                if (signingEncryptionPreset != null)
                {
                    SigningEncryptionPreset newPreset = getPreset(signingEncryptionPreset);
                    item.SetSigningEncryptionPreset(mailAddress.Address, newPreset);
                }
            }
        }
    }

    public static bool DoNotPersistMailBodies
    {
        get
        {
            if (doNotPersistMailBodies.HasValue)
            {
                return doNotPersistMailBodies.Value;
            }
            // The value is read from the registry, not from the program settings, with false
            // passed as the default.
            doNotPersistMailBodies = RegistrySettings.GetValue<bool>("DoNotPersistMailBodies", false);
            return doNotPersistMailBodies.Value;
        }
    }

    public static event EventHandler ConversationsModeChanged;

    public static ConversationsModeOptions ConversationsMode
    {
        get
        {
            // A negative value is the "not yet loaded" marker set by the field initializer. The
            // first read loads the mode from settings and caches it, and later reads return the
            // cache without touching settings.
            if ((int)conversationsMode < 0)
            {
                return conversationsMode = MailClient.Program.Settings.ConversationsModeOptions;
            }
            return conversationsMode;
        }
        set
        {
            // The comparison is made against the cached field. If the setter runs before any read,
            // the cache still holds -1, so the value is always treated as new, then stored and
            // announced.
            if (conversationsMode != value)
            {
                MailClient.Program.Settings.ConversationsModeOptions = (conversationsMode = value);
                ConversationsModeChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowMailTagBarChanged;

    public static bool ShowMailTagBar
    {
        get
        {
            return MailClient.Program.Settings.ShowMailTagBar;
        }
        set
        {
            if (ShowMailTagBar != value)
            {
                MailClient.Program.Settings.ShowMailTagBar = value;
                ShowMailTagBarChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowNoteTagBarChanged;

    public static bool ShowNoteTagBar
    {
        get
        {
            return MailClient.Program.Settings.ShowNoteTagBar;
        }
        set
        {
            if (ShowNoteTagBar != value)
            {
                MailClient.Program.Settings.ShowNoteTagBar = value;
                ShowNoteTagBarChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowContactTagBarChanged;

    public static bool ShowContactTagBar
    {
        get
        {
            return MailClient.Program.Settings.ShowContactTagBar;
        }
        set
        {
            if (ShowContactTagBar != value)
            {
                MailClient.Program.Settings.ShowContactTagBar = value;
                ShowContactTagBarChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler ShowTaskTagBarChanged;

    public static bool ShowTaskTagBar
    {
        get
        {
            return MailClient.Program.Settings.ShowTaskTagBar;
        }
        set
        {
            if (ShowTaskTagBar != value)
            {
                MailClient.Program.Settings.ShowTaskTagBar = value;
                ShowTaskTagBarChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler DefaultImageSizeChanged;

    public static int DefaultImageSize
    {
        get
        {
            return MailClient.Program.Settings.DefaultImageSize;
        }
        set
        {
            // Compares against the stored setting directly, so the event fires only when the size
            // actually changes.
            if (MailClient.Program.Settings.DefaultImageSize != value)
            {
                MailClient.Program.Settings.DefaultImageSize = value;
                DefaultImageSizeChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    public static event EventHandler UseSystemNotificationCenterChanged;

    public static bool UseSystemNotificationCenter
    {
        get
        {
            return MailClient.Program.Settings.UseSystemNotificationCenter;
        }
        set
        {
            // The change test reads the notifier's current state rather than the stored setting.
            // On a change, the setting is stored first, InitPresenter runs next, and subscribers
            // are notified last.
            if (Notifier.Instance.UseSystemNotificationCenter != value)
            {
                MailClient.Program.Settings.UseSystemNotificationCenter = value;
                Notifier.Instance.InitPresenter();
                UseSystemNotificationCenterChanged?.Invoke(null, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Starts at -1, a value outside ConversationsModeOptions, to mark that the setting has not
    /// been loaded yet.
    /// </summary>
    private static ConversationsModeOptions conversationsMode = (ConversationsModeOptions)(-1);

    /// <summary>
    /// The alignment setters map Left (0) to "left" and any other value to "center", so Left must
    /// stay the first member.
    /// </summary>
    public enum MainToolbarAlignment
    {
        Left,
        Center
    }

    /// <summary>
    /// GoOnStartup stores this enum as its integer value, so reordering or inserting members would
    /// change what saved settings mean. Add new sections at the end.
    /// </summary>
    public enum StartupSection
    {
        Inbox,
        GlobalInbox,
        GlobalUnread,
        Calendar,
        Tasks,
        Contacts,
        Notes,
        Attachments,
        Widgets,
        LastFolder,
        SpecificFolder,
        Favorites,
        SearchFolders,
        Tags,
        Inboxes,
        Chat
    }
}
