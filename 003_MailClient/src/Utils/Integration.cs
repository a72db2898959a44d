/*
 * Wraps the macOS platform calls the mail client needs: bundle identity, the mailto default
 * handler, a relaunch helper, open-file counts from lsof, folder lookups, sound file placement and
 * per-user launchd agents. Scheduling and startup methods share one path:
 * CreateLaunchAgentDictionaryForAppPath builds a job dictionary, RemoveAllLaunchAgentsForFilename
 * deletes older plists whose first program argument matches the executable, and
 * CreateLaunchAgentPlist writes the new file into the user's Library/LaunchAgents folder. The
 * RunEvery methods then reload the file through launchctl. The only shared mutable state is the
 * cached URL scheme and the two legacy folder paths, which FixEnvironmentFolderPaths must set
 * before they are read.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using CoreFoundation;
using CoreServices;
using Foundation;
using AppKit;
using UniformTypeIdentifiers;
using CoreGraphics;
using MailClient;
using MacApi;
using MacApi.AppKit;


namespace MailClient.Utils
{
    /// <summary>
    /// Static helper holding the platform calls; the two legacy folder properties stay empty
    /// strings until FixEnvironmentFolderPaths runs.
    /// </summary>
    internal static class Integration
    {
        /// <summary>
        /// The scheme whose default handler IsDefaultClient checks and SetAsDefaultClient claims.
        /// </summary>
        private const string URLScheme = "mailto";
        /// <summary>
        /// Used by BundleIdentifier only when the main bundle or its identifier is null.
        /// </summary>
        private const string DefaultBundleIdentifier = "com.zaltavik.mail.client";
        private const string DefaultBackupBundleIdentifier = "com.zaltavik.mail.backup";
        /// <summary>
        /// Info.plist CFBundleURLName value that marks the URL type whose first scheme
        /// GetRegisteredUriScheme returns.
        /// </summary>
        private const string RegisteredCommandUrlKey = "Command URL";
        /// <summary>
        /// Fallback scheme returned when no URL type in Info.plist carries the name above.
        /// </summary>
        private const string DefaultRegisteredUrlScheme = "zaltavik";
        /// <summary>
        /// Cache for RegisteredUriScheme; since GetRegisteredUriScheme never returns null, it is
        /// filled on the first read and not looked up again.
        /// </summary>
        private static string registeredUriScheme = null;

        /// <summary>
        /// Settings key under which TryRegisterApplicationUri stores the database path.
        /// </summary>
        private const string LastOAuthRequestDbLocationKey = "LastOAuthRequestDbLocation";

        /// <summary>
        /// Adds up the counts for the given keys, or for every key when keys is null; keys absent
        /// from the dictionary add nothing. For counts {REG:3, IPv4:2} and keys {REG, PIPE} the
        /// result is 3.
        /// </summary>
        public static int Sum(this Dictionary<string, int> countsByType, string[] keys = null)
        {
            int sum = 0;
            string[] array;
            if (keys != null)
            {
                array = keys;
            }
            else
            {
                // Keys are copied to an array only for the null case so one loop can serve both
                // cases.
                ICollection<string> keys2 = countsByType.Keys;
                array = keys2.ToArray();
            }
            foreach (string key in array)
            {
                if (countsByType.TryGetValue(key, out var count))
                {
                    sum += count;
                }
            }
            return sum;
        }

        /// <summary>
        /// Each read parses the stored setting into arguments and then appends the process's own
        /// command-line arguments, so stored values come first and a fresh list is built every
        /// time.
        /// </summary>
        public static List<string> AdvancedParameters
        {
            get
            {
                List<string> list = RegistrySettings.GetValue<string>("AdvancedParameters", string.Empty).SplitAsCommandLineArgs();
                list.AddRange(Environment.GetCommandLineArgs());
                return list;
            }
        }

        /// <summary>
        /// Fixed at true on this platform.
        /// </summary>
        public static bool DisableWindowsEmojiRendering => true;

        public static string GetCPUBrand()
        {
            // The argument is the text returned when the CPU brand cannot be read.
            return MacApi.Posix.LibC.GetCPUBrand("N/A");
        }

        public static string GetOSVersionString()
        {
            return NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
        }

        /// <summary>
        /// Uses reflection because the Mono.Runtime type exists only under Mono; on any other
        /// runtime, or when the method or its result is missing, "unknown" is returned.
        /// </summary>
        public static string GetMonoRuntimeVersion()
        {
            Type type = Type.GetType("Mono.Runtime");
            if (type != null)
            {
                MethodInfo method = type.GetMethod("GetDisplayName", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    return method.Invoke(null, null) as string ?? "unknown";
                }
            }
            return "unknown";
        }

        /// <summary>
        /// Falls back to the constant when the main bundle or its identifier is null.
        /// </summary>
        public static string BundleIdentifier => NSBundle.MainBundle?.BundleIdentifier ?? DefaultBundleIdentifier;

        /// <summary>
        /// Replaces the last dot-separated part of BundleIdentifier with "backup", so "a.b.client"
        /// gives "a.b.backup"; an identifier with no dots becomes just "backup".
        /// </summary>
        public static string BackupBundleIdentifier
        {
            get
            {
                List<string> bundleIdParts = new List<string>(BundleIdentifier.Split('.'));
                bundleIdParts.RemoveAt(bundleIdParts.Count - 1);
                bundleIdParts.Add("backup");
                return string.Join('.', bundleIdParts);
            }
        }

        public static string BundlePath => NSBundle.MainBundle.BundlePath;

        /// <summary>
        /// Compares the current mailto handler with this bundle case-insensitively; when no handler
        /// is set the null lookup makes the result false.
        /// </summary>
        public static bool IsDefaultClient()
        {
            return LaunchServices.GetDefaultHandlerForUrlScheme(URLScheme)?.Equals(BundleIdentifier, StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        public static void SetAsDefaultClient()
        {
            LaunchServices.SetDefaultHandlerForUrlScheme(URLScheme, BundleIdentifier);
        }

        /// <summary>
        /// Walks the LaunchAgents plists and stops at the first one whose first program argument is
        /// this executable's path.
        /// </summary>
        public static bool IsRegisteredRunAtStartup()
        {
            bool found = false;
            string launcherPath = GetLauncherPath();
            EnumerateLaunchAgents(delegate (string path)
            {
                // If we have found the startup agent then stop enumerating
                if (IsLaunchAgent(path, launcherPath))
                {
                    found = true;
                }
                // Returning false tells EnumerateLaunchAgents to stop, so the walk ends as soon as
                // a match is found.
                return !found;
            });
            return found;
        }

        /// <summary>
        /// Deletes every agent for this executable before writing a fresh RunAtLoad plist named
        /// after the bundle identifier, so at most one startup agent is left. The plist is only
        /// written here; launchctl is not called.
        /// </summary>
        public static void RegisterRunAtStartup()
        {
            string launcherPath = GetLauncherPath();
            RemoveAllLaunchAgentsForFilename(launcherPath);
            AddStartupLaunchAgentForAppPath(launcherPath, BundleIdentifier);
        }

        public static void UnregisterRunAtStartup()
        {
            RemoveAllLaunchAgentsForFilename(GetLauncherPath());
        }

        /// <summary>
        /// Records the absolute database location under the settings key and always reports
        /// success; GetRegisteredApplicationUri reads the same key back and
        /// UnregisterApplicationUri clears it.
        /// </summary>
        public static bool TryRegisterApplicationUri()
        {
            RegistrySettings.SetValue(LastOAuthRequestDbLocationKey, PathUtils.GetFullPath(Program.DbLocation));
            return true;
        }

        public static string GetRegisteredApplicationUri()
        {
            return RegistrySettings.GetValue<string>(LastOAuthRequestDbLocationKey, null);
        }

        public static void UnregisterApplicationUri()
        {
            RegistrySettings.SetValue<string>(LastOAuthRequestDbLocationKey, null);
        }

        /// <summary>
        /// Schedules a daily run at the reference time's hour and minute. Old agents for the same
        /// path are removed first, so the new plist does not get a numbered name beside them; the
        /// written plist is then reloaded.
        /// </summary>
        public static void RunEveryDay(string id, string path, string[] args, DateTime reference)
        {
            NSMutableDictionary launchAgentDictionaryForAppPath = CreateLaunchAgentDictionaryForAppPath(path, id, args);
            NSMutableDictionary dict = new NSMutableDictionary();
            dict["Minute"] = NSNumber.FromInt32(reference.Minute);
            dict["Hour"] = NSNumber.FromInt32(reference.Hour);
            launchAgentDictionaryForAppPath["StartCalendarInterval"] = dict;
            RemoveAllLaunchAgentsForFilename(path);
            ReloadLaunchAgent(CreateLaunchAgentPlist(id, launchAgentDictionaryForAppPath));
        }

        /// <summary>
        /// Schedules a run every n days within each month. The first loop steps back from the
        /// reference day by n for as long as the result stays positive; the second lists days up to
        /// 31. For day 20 and n = 7 the start is 6, giving days 6, 13, 20 and 27.
        /// </summary>
        public static void RunEveryNthDay(string id, string path, int n, string[] args, DateTime reference)
        {
            NSMutableDictionary launchAgentDictionaryForAppPath = CreateLaunchAgentDictionaryForAppPath(path, id, args);
            int startDay;
            for (startDay = reference.Day; startDay - n > 0 && n > 0; startDay -= n) { }
            NSMutableArray elements = new NSMutableArray();
            for (int i = startDay; i <= 31; i += n)
            {
                NSMutableDictionary day = new NSMutableDictionary();
                day["Minute"] = NSNumber.FromInt32(reference.Minute);
                day["Hour"] = NSNumber.FromInt32(reference.Hour);
                day["Day"] = NSNumber.FromInt32(i);
                elements.Add(day);
            }
            // An array of calendar dictionaries lets launchd fire on each listed day.
            launchAgentDictionaryForAppPath["StartCalendarInterval"] = elements;
            RemoveAllLaunchAgentsForFilename(path);
            ReloadLaunchAgent(CreateLaunchAgentPlist(id, launchAgentDictionaryForAppPath));
        }

        /// <summary>
        /// Starts the bundled Relauncher helper, passing the process id to wait on, the path to
        /// launch and any extra arguments. From Contents/MacOS/exe the three ".." steps climb to
        /// the .app folder, so the helper is expected at X.app/Helpers/Relauncher.app.
        /// </summary>
        public static void LaunchApplicationWhenProcessTerminates(int pid, string path, string[] arguments)
        {
            string launcherExe = Path.GetFullPath(Path.Combine(Environment.ProcessPath, "..", "..", "..", "Helpers", "Relauncher.app"));
            List<string> lst = new List<string>();
            lst.Add($"{pid}");
            lst.Add("-path");
            lst.Add(Unquote(Path.GetFullPath(path)));
            // Arguments that are empty once surrounding quotes are stripped are left out, and
            // "-args" is added only when an array with at least one element was passed.
            if (arguments?.Length > 0)
            {
                lst.Add("-args");
                foreach (string s in arguments)
                {
                    var unquoted = Unquote(s);
                    if (unquoted.Length > 0)
                        lst.Add(Unquote(unquoted));
                }
            }

            // Quoted only for the console line; the helper itself receives the unquoted list.
            string cmdargs = string.Join("", lst.Select(a => "\"" + a + "\" "));
            Console.WriteLine("Launching \"" + launcherExe + "\" " + cmdargs);
            pid = NSWorkspaceEx.LaunchApplicationForPath(launcherExe, lst.ToArray(), true);
            Console.WriteLine($"PID: {pid}");
        }

        /// <summary>
        /// Builds a log file name by putting the prefix in front of a temp file's name and adding
        /// ".txt": /tmp/tmpAB12.tmp with prefix "log" gives /tmp/logtmpAB12.tmp.txt.
        /// GetTempFileName also creates the original temp file on disk.
        /// </summary>
        static string GetLogPath(string prefix)
        {
            string path = System.IO.Path.GetTempFileName();
            var filename = System.IO.Path.GetFileName(path);
            int index = path.Length - filename.Length;
            var normalpath = path.Substring(0, index) + prefix + path.Substring(index) + ".txt";
            return normalpath;
        }

        /// <summary>
        /// Removes one pair of surrounding double quotes: "\"abc\"" becomes "abc". A string shorter
        /// than two characters, such as a lone quote, comes back unchanged.
        /// </summary>
        internal static string Unquote(string text)
        {
            if (text.Length < 2 || !text.StartsWith("\"") || !text.EndsWith("\""))
                return text;

            return text.Substring(1, text.Length - 2);
        }

        /// <summary>
        /// Same scheme as RunEveryNthDay, but the step is n * 7 days within the month. For day 20
        /// and n = 2 the step is 14, the start steps back to 6, and days 6 and 20 are scheduled.
        /// </summary>
        internal static void RunEveryNthWeek(string id, string path, string[] args, int n, DateTime reference)
        {
            NSMutableDictionary launchAgentDictionaryForAppPath = CreateLaunchAgentDictionaryForAppPath(path, id, args);
            int startDay;
            for (startDay = reference.Day; startDay - n * 7 > 0 && n > 0; startDay -= n * 7) { }
            NSMutableArray elements = new NSMutableArray();
            for (int i = startDay; i <= 31; i += n * 7)
            {
                NSMutableDictionary day = new NSMutableDictionary();
                day["Minute"] = NSNumber.FromInt32(reference.Minute);
                day["Hour"] = NSNumber.FromInt32(reference.Hour);
                day["Day"] = NSNumber.FromInt32(i);
                elements.Add(day);
            }
            launchAgentDictionaryForAppPath["StartCalendarInterval"] = elements;
            RemoveAllLaunchAgentsForFilename(path);
            ReloadLaunchAgent(CreateLaunchAgentPlist(id, launchAgentDictionaryForAppPath));
        }

        /// <summary>
        /// Schedules a monthly run; the day is capped at 27 so the entry is a day that exists in
        /// every month. A reference day of 31 gives day 27.
        /// </summary>
        public static void RunEveryMonth(string id, string path, string[] args, DateTime reference)
        {
            NSMutableDictionary launchAgentDictionaryForAppPath = CreateLaunchAgentDictionaryForAppPath(path, id, args);
            NSMutableDictionary startCalendarInterval = new NSMutableDictionary();
            startCalendarInterval["Minute"] = NSNumber.FromInt32(reference.Minute);
            startCalendarInterval["Hour"] = NSNumber.FromInt32(reference.Hour);
            startCalendarInterval["Day"] = NSNumber.FromInt32(Math.Min(27, reference.Day));
            launchAgentDictionaryForAppPath["StartCalendarInterval"] = startCalendarInterval;
            RemoveAllLaunchAgentsForFilename(path);
            ReloadLaunchAgent(CreateLaunchAgentPlist(id, launchAgentDictionaryForAppPath));
        }

        /// <summary>
        /// Schedules runs every n months within a year, on the reference day (capped at 27). The
        /// first loop steps the month back by n while it stays positive. For month 11 and n = 3 the
        /// start is 2, giving months 2, 5, 8 and 11.
        /// </summary>
        public static void RunEveryNthMonth(string id, string path, string[] args, int n, DateTime reference)
        {
            NSMutableDictionary launchAgentDictionaryForAppPath = CreateLaunchAgentDictionaryForAppPath(path, id, args);
            int startMonth;
            for (startMonth = reference.Month; startMonth - n > 0 && n > 0; startMonth -= n) { }
            NSMutableArray elements = new NSMutableArray();
            for (int i = startMonth; i <= 12; i += n)
            {
                NSMutableDictionary month = new NSMutableDictionary();
                month["Minute"] = NSNumber.FromInt32(reference.Minute);
                month["Hour"] = NSNumber.FromInt32(reference.Hour);
                month["Day"] = NSNumber.FromInt32(Math.Min(27, reference.Day));
                month["Month"] = NSNumber.FromInt32(i);
                elements.Add(month);
            }
            launchAgentDictionaryForAppPath["StartCalendarInterval"] = elements;
            RemoveAllLaunchAgentsForFilename(path);
            ReloadLaunchAgent(CreateLaunchAgentPlist(id, launchAgentDictionaryForAppPath));
        }

        /// <summary>
        /// Unloads before loading so launchd picks up the rewritten plist; the null check covers
        /// CreateLaunchAgentPlist returning null when no free file name was found.
        /// </summary>
        public static void ReloadLaunchAgent(string path)
        {
            if (path != null)
            {
                RunCommand("launchctl unload " + QuoteForShell(path));
                RunCommand("launchctl load " + QuoteForShell(path));
            }
        }

        public static void UnloadLaunchAgent(string path)
        {
            RunCommand("launchctl unload " + QuoteForShell(path));
        }

        /// <summary>
        /// Wraps the value in single quotes for /bin/sh and writes each embedded quote as '\'' so
        /// the value stays one word. O'B becomes 'O'\''B', and null becomes ''.
        /// </summary>
        private static string QuoteForShell(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// Runs lsof on this process and counts open files per value in the TYPE column. The header
        /// line gives the column index and each later line adds one to its type, so output with REG
        /// twice and PIPE once yields {REG:2, PIPE:1}. -P and -n keep ports and hosts numeric.
        /// </summary>
        public static Dictionary<string, int> GetOpenFileHandlesByType()
        {
            string fileName = "/usr/sbin/lsof";
            string arguments = $"-P -n -p {NSProcessInfo.ProcessInfo.ProcessIdentifier}";
            ProcessStartInfo psi = new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using var proc = Process.Start(psi);

            // Standard output is read to the end before WaitForExit so the call does not wait on
            // output that has not been read.
            string output = proc.StandardOutput.ReadToEnd();
            proc.WaitForExit();

            char[] separators = new char[] { '\t', ' ' };
            var dict = new Dictionary<string, int>();

            using (var reader = new StringReader(output))
            {
                string line = reader.ReadLine();
                if (line != null)
                {
                    // When the header has no TYPE column, or the output is empty, the result is an
                    // empty dictionary.
                    int indexOfType = Array.IndexOf(line.Split(separators, StringSplitOptions.RemoveEmptyEntries), "TYPE");
                    if (indexOfType >= 0)
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            string type = line.Split(separators, StringSplitOptions.RemoveEmptyEntries)[indexOfType];
                            dict[type] = 1 + (dict.TryGetValue(type, out int current) ? current : 0);
                        }
                    }
                }
            }

            return dict;
        }

        public static string HomeDirectory => NSFileManager.HomeDirectory;

        public static string LibraryDirectory
        {
            get
            {
                // The first user-domain Library path, or ~/Library when the search returns
                // nothing.
                return FirstSearchPathFor(NSSearchPathDirectory.LibraryDirectory) ?? Path.Combine(HomeDirectory, "Library");
            }
        }

        public static string ApplicationSupportDirectory
        {
            get
            {
                // Falls back to "Application Support" inside LibraryDirectory when the search
                // returns nothing.
                return FirstSearchPathFor(NSSearchPathDirectory.ApplicationSupportDirectory) ?? Path.Combine(LibraryDirectory, "Application Support");
            }
        }

        /// <summary>
        /// Returns the first path that NSSearchPath gives for the directory, or null when there are
        /// none.
        /// </summary>
        static string FirstSearchPathFor(NSSearchPathDirectory directory, NSSearchPathDomain domainMask = NSSearchPathDomain.User, bool expandTilde = true)
        {
            var paths = NSSearchPath.GetDirectories(directory, domainMask, expandTilde);
            if (paths.Length == 0)
            {
                return null;
            }
            return paths[0];
        }

        /// <summary>
        /// On runtimes older than major version 8, records the runtime's own folder paths and
        /// points XDG_CONFIG_HOME at Application Support. On newer runtimes it sets the legacy
        /// paths to ~/.config and ~/.local/share instead. Always returns true.
        /// </summary>
        public static bool FixEnvironmentFolderPaths()
        {
            if (Environment.Version.Major < 8)
            {
                Integration.LegacyApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                Integration.LegacyLocalApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Integration.ApplicationSupportDirectory);
            }
            else
            {
                Integration.LegacyApplicationData = Path.Combine(HomeDirectory, ".config");
                Integration.LegacyLocalApplicationData = Path.Combine(HomeDirectory, ".local/share");
            }
            return true;
        }

        /// <summary>
        /// Returns a path the sound can be played from. A file inside the bundle's resources that
        /// is listed in the code signature is used in place. Any other file is copied into the
        /// preferred sound folder, overwriting a file of the same name. If there is no sound
        /// folder, the file is already there, or the copy fails, the original path is returned.
        /// </summary>
        public static string CopyFileToSoundFolderIfNeeded(string fileName)
        {
            var bundle = NSBundle.MainBundle;

            // Check if the sound file is located in the app bundle; if yes and the file is signed, no copy needs to be made
            // as this is the most secure option for the app
            string bundleResourcesFolder = bundle.ResourcePath;
            if (fileName.StartsWith(bundleResourcesFolder, StringComparison.OrdinalIgnoreCase))
            {
                string bundleResourcesFolderParent = Path.Combine(bundle.BundlePath, "Contents");
                // The path is made relative to Contents to match the keys in CodeResources:
                // /Applications/X.app/Contents/Resources/ding.aiff becomes Resources/ding.aiff.
                string fileRelativeToContents = fileName.Substring(bundleResourcesFolderParent.Length).TrimStart(Path.DirectorySeparatorChar);
                if (bundle.IsFileInSignedResources(fileRelativeToContents))
                {
                    return fileName;
                }
            }

            // The signed file check failed, so copy the sound to user profile folder and play it from there
            string sounds = GetPreferredSoundFolder(true);
            if (sounds != null)
            {
                if (!fileName.StartsWith(sounds, StringComparison.OrdinalIgnoreCase))
                {
                    string target = Path.Combine(sounds, Path.GetFileName(fileName));
                    // A file sitting directly in the sound folder is returned as is instead of
                    // being copied onto itself.
                    if (string.Equals(Path.GetDirectoryName(fileName), sounds, StringComparison.OrdinalIgnoreCase))
                    {
                        return fileName;
                    }
                    try
                    {
                        System.IO.File.Copy(fileName, target, true);
                        return target;
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine($"Failed copying file \"{fileName}\" to sound folder \"{sounds}\". Using original path. Error: {e}");
                    }
                }
            }
            return fileName;
        }

        /// <summary>
        /// Returns the Sounds folder under the user's Library directory, creating it on request.
        /// Null comes back when the profile path is null or when the lookup or directory creation
        /// throws.
        /// </summary>
        public static string GetPreferredSoundFolder(bool createIfNotExist)
        {
            var profileFolder = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify);
            if (profileFolder != null)
            {
                try
                {
                    string appSupportFolder = NSFileManager.DefaultManager.GetUrls(NSSearchPathDirectory.LibraryDirectory, NSSearchPathDomain.User)[0].Path;
                    if (appSupportFolder != null)
                    {
                        string soundsFolder = Path.Combine(appSupportFolder, "Sounds");
                        if (createIfNotExist)
                        {
                            Directory.CreateDirectory(soundsFolder);
                        }
                        return soundsFolder;
                    }
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Reports whether the path, relative to Contents, is a key in the "files" dictionary of
        /// the bundle's CodeResources plist. A missing file, unreadable plist, or missing or
        /// non-dictionary "files" entry gives false. Only the key's presence is checked, not the
        /// file's contents.
        /// </summary>
        public static bool IsFileInSignedResources(this NSBundle bundle, string filePathRelativeToContents)
        {
            string codeSignatureInfoFile = Path.Combine(bundle.BundlePath, "Contents/_CodeSignature/CodeResources");
            if (!File.Exists(codeSignatureInfoFile))
            {
                return false;
            }
            var root = NSDictionary.FromFile(codeSignatureInfoFile);
            if (root is null) return false;
            if (!root.ContainsKey(new NSString("files")))
            {
                return false;
            }
            var files = root["files"] as NSDictionary;
            if (files is null) return false;
            if (!files.ContainsKey(new NSString(filePathRelativeToContents)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the command through /bin/sh -c and returns its standard output decoded as UTF-8,
        /// read until the pipe closes; undecodable output gives an empty string. Standard error is
        /// not captured.
        /// </summary>
        internal static string RunCommand(string command)
        {
            var task = new NSTask();
            task.LaunchPath = "/bin/sh";
            task.Arguments = new string[] { "-c", command };

            var pipe = new NSPipe();
            task.StandardOutput = pipe;
            var file = pipe.ReadHandle;

            task.Launch();
            return NSString.FromData(file.ReadDataToEndOfFile(), NSStringEncoding.UTF8)?.ToString() ?? string.Empty;
        }

        internal static string GetLauncherPath()
        {
            return NSBundle.MainBundle.ExecutablePath;
        }

        /// <summary>
        /// Callback for EnumerateLaunchAgents: return true to keep going, false to stop.
        /// </summary>
        internal delegate bool StringEnumeratorDelegate(string value);

        /// <summary>
        /// Passes the full path of each entry in every user Library/LaunchAgents folder to the
        /// callback, and stops the whole walk the first time the callback returns false. A folder
        /// that cannot be enumerated is skipped.
        /// </summary>
        internal static void EnumerateLaunchAgents(StringEnumeratorDelegate dlg)
        {
            var fileManager = NSFileManager.DefaultManager;
            foreach (var search in NSSearchPath.GetDirectories(NSSearchPathDirectory.LibraryDirectory, NSSearchPathDomain.User, true))
            {
                var folder = System.IO.Path.Combine(search, "LaunchAgents");
                var enumerator = fileManager.GetEnumerator(folder);
                if (enumerator != null)
                {
                    NSString file = null;
                    while ((file = enumerator.NextObject() as NSString) != null)
                    {
                        if (!dlg(System.IO.Path.Combine(folder, file)))
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the path ends in .plist and its ProgramArguments array starts with
        /// forExecutable. A missing or non-array key, or an empty array, gives false.
        /// </summary>
        internal static bool IsLaunchAgent(string path, string forExecutable = null)
        {
            if (!path.EndsWith(".plist", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            var dict = new NSDictionary(path);
            if (dict == null)
            {
                return true;
            }
            NSObject obj;
            if (!dict.TryGetValue(new NSString("ProgramArguments"), out obj) || !(obj is NSArray))
            {
                return false;
            }
            var progs = obj as NSArray;
            if (progs.Count <= 0)
            {
                return false;
            }
            if (CoreFoundation.CFString.FromHandle(progs.ValueAt(0)) != forExecutable)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes a RunAtLoad agent plist under fileName. The label defaults to the file name, and
        /// the executable is listed as the first program argument so IsLaunchAgent can match it
        /// later.
        /// </summary>
        internal static void AddStartupLaunchAgentForAppPath(string appPath, string fileName, string label = null)
        {
            var dict = CreateLaunchAgentDictionaryForAppPath(appPath, label ?? fileName);
            dict["RunAtLoad"] = NSNumber.FromBoolean(true);
            CreateLaunchAgentPlist(fileName, dict);
        }

        /// <summary>
        /// Writes the dictionary to the first free LaunchAgents path and returns that path, or null
        /// when no free name was found and nothing was written.
        /// </summary>
        internal static string CreateLaunchAgentPlist(string fileName, NSMutableDictionary d)
        {
            var savepath = CreateLaunchAgentPathForFilename(fileName);
            if (savepath != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(savepath)); // Just make sure whole path exists
                d.WriteToFile(savepath, true);
            }
            return savepath;
        }

        /// <summary>
        /// Builds the base launchd job. ProgramArguments is the executable, then
        /// "-bundleIdentifier" and its value, then "-scheme" and its value, then "-args" followed
        /// by any extra arguments. The "-args" marker is always present, even with no extra
        /// arguments. Aqua limits the job to the graphical login session, and both output streams
        /// go to /dev/null.
        /// </summary>
        internal static NSMutableDictionary CreateLaunchAgentDictionaryForAppPath(string executablePath, string label, string[] args = null)
        {
            var arr = new NSMutableArray();
            arr.Add(new NSString(executablePath));

            arr.Add(new NSString("-bundleIdentifier"));
            arr.Add(new NSString(BundleIdentifier ?? ""));

            arr.Add(new NSString("-scheme"));
            // Calls the lookup directly instead of the cached property, so the cache is not filled
            // here.
            arr.Add(new NSString(GetRegisteredUriScheme() ?? ""));

            arr.Add(new NSString("-args"));
            if (args != null)
            {
                foreach (var arg in args)
                {
                    arr.Add(new NSString(arg));
                }
            }

            return new NSMutableDictionary
            {
                ["Label"] = new NSString(label),
                ["ProgramArguments"] = arr,
                ["LimitLoadToSessionType"] = new NSString("Aqua"),
                ["StandardErrorPath"] = new NSString("/dev/null"),
                ["StandardOutPath"] = new NSString("/dev/null"),
            };
        }

        /// <summary>
        /// Tries name.plist, then "name 1.plist", "name 2.plist" and so on, and returns the first
        /// path with no existing file. A non-positive maxAttempts becomes 1000. Null is returned
        /// when every candidate in every Library folder exists.
        /// </summary>
        internal static string CreateLaunchAgentPathForFilename(string filename, int maxAttempts = 1000)
        {
            var searchResults = NSSearchPath.GetDirectories(NSSearchPathDirectory.LibraryDirectory, NSSearchPathDomain.User, true);
            maxAttempts = (maxAttempts <= 0 ? 1000 : maxAttempts);
            foreach (var searchPath in searchResults)
            {
                var folder = new NSUrl("file", "", searchPath).Append("LaunchAgents", true);
                string suffix = "";
                for (int attempt = 1; attempt <= maxAttempts; attempt++)
                {
                    var path = folder.Append(filename + suffix + ".plist", false).Path;
                    if (path != null && !NSFileManager.DefaultManager.FileExists(path))
                    {
                        return path;
                    }
                    // The suffix is set after the check, so attempt 1 uses the bare name and
                    // attempt k uses " k-1".
                    suffix = " " + attempt;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds every LaunchAgents plist whose first program argument is the given executable and
        /// deletes it, optionally unloading it afterwards. Matches are gathered in a list first, so
        /// the files are not deleted while the folder is still being enumerated.
        /// </summary>
        internal static void RemoveAllLaunchAgentsForFilename(string executablePath, bool unload = false)
        {
            var result = new List<string>();
            EnumerateLaunchAgents(delegate (string path)
            {
                if (IsLaunchAgent(path, executablePath))
                {
                    result.Add(path);
                }
                // Always returning true makes the walk visit every plist.
                return true;
            });
            foreach (var path in result)
            {
                TryDeleteFile(path);
            }
            // Unload Agents only after all files have been removed, as some of them may depend on other ones
            if (unload)
            {
                foreach (var path in result)
                {
                    UnloadLaunchAgent(path);
                }
            }
        }

        /// <summary>
        /// Deletion errors are written to a local and then ignored, so a missing or locked file
        /// does not interrupt the caller.
        /// </summary>
        internal static void TryDeleteFile(string path)
        {
            NSError err;
            NSFileManager.DefaultManager.Remove(path, out err);
        }

        // Retrieve the relaunch URI scheme defined in the app Info.plist
        public static string RegisteredUriScheme
        {
            get
            {
                if (registeredUriScheme == null)
                {
                    registeredUriScheme = GetRegisteredUriScheme();
                }
                return registeredUriScheme;
            }
        }

        /// <summary>
        /// Looks through CFBundleURLTypes in Info.plist for the entry named by
        /// RegisteredCommandUrlKey and returns the first scheme it lists. Entries of the wrong
        /// type, or entries with no schemes, are skipped. When nothing matches, the default scheme
        /// is returned, so the result is never null.
        /// </summary>
        private static string GetRegisteredUriScheme()
        {
            NSArray urlTypes;
            if (Utils.GetItem(NSBundle.MainBundle.InfoDictionary, "CFBundleURLTypes", out urlTypes))
            {
                for (int i = 0; i < (int)urlTypes.Count; i++)
                {
                    NSDictionary dic;
                    if (Utils.GetItem(urlTypes, i, out dic))
                    {
                        NSString name;
                        if (Utils.GetItem(dic, "CFBundleURLName", out name) && name.ToString() == RegisteredCommandUrlKey)
                        {
                            NSArray urlSchemes;
                            if (Utils.GetItem(dic, "CFBundleURLSchemes", out urlSchemes))
                            {
                                NSString scheme;
                                if (Utils.GetItem(urlSchemes, 0, out scheme))
                                {
                                    return scheme.ToString();
                                }
                            }
                        }
                    }
                }
            }

            // Return default scheme if no scheme has been found
            return DefaultRegisteredUrlScheme;
        }

        /// <summary>
        /// Set only by FixEnvironmentFolderPaths; empty until that runs.
        /// </summary>
        public static string LegacyApplicationData { get; private set; } = string.Empty;

        public static string LegacyLocalApplicationData { get; private set; } = string.Empty;
    }

    /// <summary>
    /// Exception type for platform integration failures; both constructors pass their arguments
    /// straight to Exception.
    /// </summary>
    internal class IntegrationException : Exception
    {
        /// <summary>
        ///     Default initialization
        /// </summary>
        public IntegrationException(string message)
            : base(message)
        {
        }

        /// <summary>
        ///     Default initialization
        /// </summary>
        public IntegrationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
