/*
 * Runs the theme editor as its own process on top of the mail client's start-up code, with a
 * throwaway empty database in a random temp directory. MainThemeEditor parses the command line,
 * sets up the client, installs default settings and the theme loader, and runs the editor form.
 * When the form closes, it tears the client down and deletes the temp directory. TempDbLocation
 * and CliDbLocation are read by InterProcessUtils while the editor runs.
 */
using System;
using System.IO;
using MailClient.UI.Forms;
using MailClient.UI;
using System.Windows.Forms;
using MailClient.Licensing;
using MailClient.Utils;
using MailClient.UI.Themes;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI;
using MailClient.ThemeEditor.UI.Forms;
using MailClient.ThemeEditor.Utils;
using System.Threading;

namespace MailClient.ThemeEditor
{
    internal static class Program
    {
        #region Props

        private static string tempDbLocation;
        public static XmlSettings Settings { get; private set; }

        public static string TempDbLocation
        {
            get { return tempDbLocation; }
            private set { tempDbLocation = value; }
        }
        
        public static string CliDbLocation { get; private set; }
        #endregion

        #region Methods

        [STAThread]
        public static int MainThemeEditor(string[] args)
        {
            int exitCode = 0;
            // InitBrowser returns -1 to let start-up go on; any other value ends the editor at
            // once with that value as the exit code.
            if (-1 != (exitCode = MailClient.Program.InitBrowser(args)))
            {
                return exitCode;
            }
            string themeName = CmdArgsParser.GetValueForKey(args, "/themeeditor");
            string connectionPath;
            if (null != (connectionPath = CmdArgsParser.GetFullPathForKey(args, "/dblocation")))
            {
                CliDbLocation = PathUtils.GetFullPath(connectionPath);
            }
            
            // Runs before settings are created, so registry settings are read under the main
            // client's executable path.
            InterProcessUtils.FakeRegistrySettingsExecutable();
            
            MailClient.Common.UI.CommonUIUtils.UIThreadManagedId = Thread.CurrentThread.ManagedThreadId;

            // GetRandomFileName gives a fresh name under the temp path, so each editor run gets
            // its own database directory, removed at the end.
            TempDbLocation = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            MailClient.Program.InitWithEmptyDb(TempDbLocation);
            MailClient.Program.FinishInitBrowser();

            MailClient.Program.Context = new MultipleFormsApplicationContext();

            Settings = new XmlSettings();
            // InitDefaultSettings changes MailClient.Program.Settings, not the Settings property
            // created on the line above.
            DefaultSettings.InitDefaultSettings();

            ThemeManager.Instance.InitSettingsLoader(new MailClient.UI.Themes.ThemeSettingsLoader());
            CommonThemeSetter.SetThemeSetterOverride(MailClient.UI.Themes.ThemeSetter.ThemeSetterInstance);
                        
            try
            {
                MenuManager.CreateThemeEditorMenu();
                // Blocks until the main editor form closes; an InvalidOperationException from the
                // run is swallowed so the cleanup below still happens.
                Application.Run(new FormMain(themeName));
            }
            catch (InvalidOperationException)
            {
            }
            MailClient.Program.Uninitialize();
            MailClient.Program.UninitializeCef();
            // Cleanup failures are ignored, and the method returns 0 whatever happened during the
            // run.
            try
            {
                TemporaryFilesManager.CleanDirectoryRecursive(new DirectoryInfo(TempDbLocation));
            }
            catch  {}
            return 0;
        }
        #endregion
    }
}
