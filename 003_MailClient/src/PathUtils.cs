/*
 * Path and file-name helpers. Several members pass straight through to BasePathUtils, while the
 * others first run names through NSString and NSFileManager and then hand them on. AskIfFileExists
 * resolves name collisions when saving, either silently from a remembered choice or by asking in a
 * task dialog, and it can rewrite the caller's file name to one that does not clash.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using MacApi;
using MailClient.UI;
using MailClient.UI.Forms;
using Foundation;
using MailClient.Common.UI;
using MailClient.Common.UI.TaskDialog;
using ObjCRuntime;
using MailClient.Resources.UI;
using static MailClient.PathUtils;

namespace MailClient
{
    static class PathUtils
    {
        /// <summary>
        /// Button IDs for the collision dialog; the switch in AskIfFileExists maps them back to
        /// ExistingFileAction values.
        /// </summary>
        private const int ResultKeepBoth = 1;
        private const int ResultSkip = 2;
        private const int ResultOverwrite = 3;

        public enum ExistingFileAction
        {
            Overwrite,
            Skip,
            KeepBoth
        }

        public delegate string GenerateSuffixDelegate(int i);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string GenerateFilePath(string directory, string baseName, int maxDigits)
        {
            return BasePathUtils.GenerateFilePath(
                directory,
                baseName,
                maxDigits);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string GenerateUnique(string directory, string baseName)
        {
            return BasePathUtils.GenerateUnique(directory, baseName);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string GenerateUnique(string directory, string baseName, BasePathUtils.GenerateSuffixDelegate generateSuffix)
        {
            return BasePathUtils.GenerateUnique(directory, baseName, generateSuffix);
        }

        public static string GetFullPath(string path)
        {
            // The path is standardized through NSString first, and Path.GetFullPath then makes the
            // result absolute.
            path = new NSString(path).StandarizePath().ToString();
            return Path.GetFullPath(path);
        }

        public static string TrimToFullWord(string orig, int maxlength)
        {
            if (orig.Length <= maxlength)
            {
                return orig;
            }

            // Scans back from the last allowed index for a space, giving up after 14 positions,
            // and the cut leaves the space out. With "hello world foo" and maxlength 10, i steps
            // from 9 down to the space at 5 and the result is "hello". With no space nearby, the
            // text is cut to maxlength - 15 characters.
            int i = maxlength - 1;
            while (i >= 0 && (orig[i] != ' ' && i > maxlength - 15))
            {
                i--;
            }

            return orig.Substring(0, i);
        }

        public static string GetDatePrefix(DateTime dateTime)
        {
            // MinValue and MaxValue are treated as "no date", so no prefix is produced.
            if (dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
            {
                return string.Empty;
            }

            // Hyphens separate the time parts as well as the date parts, so the prefix contains no
            // colons.
            return dateTime.ToString("yyyy-MM-dd HH-mm-ss");
        }

        public static string CreateValidFilename(string filename)
        {
            // The pieces between characters of the illegal set are joined with underscores; a null
            // split result yields an empty name.
            NSString[] pathComponents = new NSString(filename).SeparateComponents(NSCharacterSet.Illegals) ?? Array.Empty<NSString>();
            filename = string.Join('_', pathComponents);

            // The file-system representation is used when one is returned; otherwise the
            // underscore-joined name is kept, and BasePathUtils then applies its own rules.
            filename = NSFileManager.DefaultManager.FileSystemRepresentation((NSString)filename) ?? filename;

            return BasePathUtils.CreateValidFilename(filename);
        }

        public static string ReplaceInvalidPathCharsWithUnderscore(string path)
        {
            // Same underscore joining as CreateValidFilename, but without the file-system
            // representation step.
            NSString[] pathComponents = new NSString(path).SeparateComponents(NSCharacterSet.Illegals) ?? Array.Empty<NSString>();
            path = string.Join('_', pathComponents);

            return BasePathUtils.ReplaceInvalidPathCharsWithUnderscore(path);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string GetSubstituteFileNameIfExists(string filePath)
        {
            return BasePathUtils.GetSubstituteFileNameIfExists(filePath);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string TrimPath(string path)
        {
            return BasePathUtils.TrimPath(path);
        }

        /// <summary>
        /// Returns Overwrite when no file exists. Otherwise a non-null defaultAction is applied
        /// without asking, and if there is none the user picks in a dialog. For KeepBoth, fileName
        /// is replaced with the substitute name. A ticked remember box stores the choice in
        /// defaultAction for later calls.
        /// </summary>
        public static ExistingFileAction AskIfFileExists(System.Windows.Forms.IWin32Window owner, ref string fileName, bool showRememberChoice, ref ExistingFileAction? defaultAction)
        {
            if (System.IO.File.Exists(fileName))
            {
                if (defaultAction != null)
                {
                    if (defaultAction == ExistingFileAction.KeepBoth)
                    {
                        fileName = GetSubstituteFileNameIfExists(fileName);
                    }

                    return defaultAction.Value;
                }

                int result = 0;
                bool setDefaulAction = false;

                // The substitute name is worked out before the dialog so that its file name can be
                // shown in the KeepBoth explanation.
                string keepBothFile = GetSubstituteFileNameIfExists(fileName);
                string fileNameWithExtension = System.IO.Path.GetFileName(fileName);
                // The dialog runs through Marshalling.SafeInvoke on InvokeForm, and the chosen
                // button and checkbox state come back through the captured locals.
                Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
                {
                    // Taskbar progress is paused while the dialog is open and resumed after it
                    // closes.
                    if (Win7TaskbarUtils.IsSupported)
                    {
                        Win7TaskbarUtils.PauseProgress();
                    }

                    TaskDialog descriptionDialog =
                        new TaskDialog
                        {
                            WindowTitle = MailClient.Resources.UI.Mail.SavingFile,
                            MainInstruction = string.Format(MailClient.Resources.UI.Mail.FileExists, fileNameWithExtension),
                            Content = $"{MailClient.Resources.UI.Mail.ActionToPerform}\r\n\r\n{string.Format(MailClient.Resources.UI.Mail.ChoosingKeepBoth, System.IO.Path.GetFileName(keepBothFile))}",
                            Buttons = new[]
                                {new TaskDialogButton(ResultKeepBoth, MailClient.Resources.UI.Mail.KeepBoth),
                                new TaskDialogButton(ResultSkip, MailClient.Resources.UI.Mail.Skip),
                                new TaskDialogButton(ResultOverwrite, MailClient.Resources.UI.Mail.Overwrite)},
                            DefaultButton = 0,
                            VerificationFlagChangeEnabled = showRememberChoice,
                            VerificationText = Controls_base.RememberChoiceForAllRemainingItems,
                        };

                    result = descriptionDialog.Show(owner);

                    setDefaulAction = descriptionDialog.VerificationFlagChecked;

                    if (Win7TaskbarUtils.IsSupported)
                    {
                        Win7TaskbarUtils.ResumeProgress();
                    }
                });
                
                // Any result other than KeepBoth or Skip, including an unexpected ID, falls
                // through to Overwrite.
                ExistingFileAction action =
                    result switch
                    {
                        ResultKeepBoth => ExistingFileAction.KeepBoth,
                        ResultSkip => ExistingFileAction.Skip,
                        _ => ExistingFileAction.Overwrite
                    };

                if (action == ExistingFileAction.KeepBoth)
                {
                    fileName = keepBothFile;
                }

                if (setDefaulAction)
                {
                    defaultAction = action;
                }

                return action;
            }
            else
            {
                return ExistingFileAction.Overwrite;
            }
        }
    }
}
