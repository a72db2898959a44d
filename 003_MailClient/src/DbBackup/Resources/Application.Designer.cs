namespace MailClient.DbBackup.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal class Application
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Application()
        {
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("MailClient.DbBackup.Resources.Application", typeof(Application).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string BackupDirectoryDoesNotExist => ResourceManager.GetString("BackupDirectoryDoesNotExist", resourceCulture);

        internal static string BackupDirectoryNotAccessible => ResourceManager.GetString("BackupDirectoryNotAccessible", resourceCulture);

        internal static string BackupFilesNotFound => ResourceManager.GetString("BackupFilesNotFound", resourceCulture);

        internal static string BackupForOperationFailed => ResourceManager.GetString("BackupForOperationFailed", resourceCulture);

        internal static string BackupInProgress => ResourceManager.GetString("BackupInProgress", resourceCulture);

        internal static string BackupInProgressTitle => ResourceManager.GetString("BackupInProgressTitle", resourceCulture);

        internal static string BackUpTool => ResourceManager.GetString("BackUpTool", resourceCulture);

        internal static string Cancelling => ResourceManager.GetString("Cancelling", resourceCulture);

        internal static string InOrderForBackUpToProceed => ResourceManager.GetString("InOrderForBackUpToProceed", resourceCulture);

        internal static string InOrderForRestoreToProceed => ResourceManager.GetString("InOrderForRestoreToProceed", resourceCulture);

        internal static string LogBackupingFile => ResourceManager.GetString("LogBackupingFile", resourceCulture);

        internal static string LogBackupToolStarted => ResourceManager.GetString("LogBackupToolStarted", resourceCulture);

        internal static string LogCompressingFile => ResourceManager.GetString("LogCompressingFile", resourceCulture);

        internal static string LogDatabaseDirDoesNotExist => ResourceManager.GetString("LogDatabaseDirDoesNotExist", resourceCulture);

        internal static string LogManifestFileAdded => ResourceManager.GetString("LogManifestFileAdded", resourceCulture);

        internal static string LogRestoreToolStarted => ResourceManager.GetString("LogRestoreToolStarted", resourceCulture);

        internal static string OperationCancelledByUser => ResourceManager.GetString("OperationCancelledByUser", resourceCulture);

        internal static string OperationFailed => ResourceManager.GetString("OperationFailed", resourceCulture);

        internal static string RestoreForOperationFailed => ResourceManager.GetString("RestoreForOperationFailed", resourceCulture);

        internal static string RestoreInProgressDescription => ResourceManager.GetString("RestoreInProgressDescription", resourceCulture);

        internal static string RestoreInProgressTitle => ResourceManager.GetString("RestoreInProgressTitle", resourceCulture);

        internal static string RestoreTool => ResourceManager.GetString("RestoreTool", resourceCulture);

        internal static string SelectAnotherLocation => ResourceManager.GetString("SelectAnotherLocation", resourceCulture);

        internal static string StateBackupFinished => ResourceManager.GetString("StateBackupFinished", resourceCulture);

        internal static string StateCopyingStarted => ResourceManager.GetString("StateCopyingStarted", resourceCulture);

        internal static string StateRestoreFinished => ResourceManager.GetString("StateRestoreFinished", resourceCulture);

        internal static string StateUnzippingStarted => ResourceManager.GetString("StateUnzippingStarted", resourceCulture);

        internal static string Unzipping => ResourceManager.GetString("Unzipping", resourceCulture);

        internal static string UnzippingFile => ResourceManager.GetString("UnzippingFile", resourceCulture);
    }
}
