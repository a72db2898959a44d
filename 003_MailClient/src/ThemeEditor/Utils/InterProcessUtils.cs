/*
 * Lets the editor work with a mail client that is already running. The client is found through a
 * database location taken from the command line, the registry or a default. A theme is handed over
 * by saving it to a file in the editor's temp directory and passing the path. A theme group is
 * picked through a connection whose disposal waits for the asynchronous answer. Either way, the
 * client's window is brought forward first. FakeRegistrySettingsExecutable makes registry settings
 * resolve as if the main client executable were running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Interop.MailClientApplication;
using MailClient.UI;
using MailClient.UI.Themes;
using MailClient.Utils;
using WinApi;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.ThemeEditor.Utils
{
    public static class InterProcessUtils
    {
        #region Methods

        public static void ApplyThemeToRunningMailClient(IWin32Window owner, IColorTheme theme)
        {
            try
            {
                // The file goes inside the editor's temp database directory, so it is deleted with
                // that directory when MainThemeEditor finishes.
                string filePath = Path.Combine(Program.TempDbLocation, Path.GetRandomFileName());
                
                // A theme that is already a SerializableColorTheme is saved as it is; any other
                // IColorTheme is wrapped first.
                SerializableColorTheme scTheme = theme as SerializableColorTheme;
                if (scTheme == null)
                {
                    scTheme = new SerializableColorTheme(theme);
                }

                scTheme.SaveToFile(filePath);

                // Location order: the editor's /dblocation, then the client's own CliDbLocation,
                // then the registry "DBLocation" value, then CommonSettings.DefaultDBLocation when
                // the result is null or empty.
                string location = Program.CliDbLocation ?? MailClient.Program.CliDbLocation ?? RegistrySettings.GetValue<string>("DBLocation", String.Empty);
                if (String.IsNullOrEmpty(location))
                {
                    location = CommonSettings.DefaultDBLocation;
                }
                using (IMailClientApplication previousInstance = MailClientApplicationClient.ConnectToPreviousInstance(location))
                {
                    if (previousInstance != null)
                    {
                        ActivateMailClientProcess(previousInstance);
                        // Only the file path crosses to the other process, so the file must still
                        // exist when the client reads it.
                        previousInstance.ApplyTheme(filePath);
                    }
                    else
                    {
                        MessageBox.Show(owner, MailClient.ThemeEditor.Resources.UI.ErrorWhenConnectingToARunningClient, MailClient.ThemeEditor.Resources.UI.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, MailClient.ThemeEditor.Resources.UI.ErrorWhenConnectingToARunningClient + System.Environment.NewLine + ex.Message, MailClient.ThemeEditor.Resources.UI.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static Task<string> PickGroupTypeFromRunningClient(IWin32Window owner)
        {
            try
            {
                string location = Program.CliDbLocation ?? MailClient.Program.CliDbLocation ?? RegistrySettings.GetValue<string>("DBLocation", String.Empty);
                if (String.IsNullOrEmpty(location))
                {
                    location = CommonSettings.DefaultDBLocation;
                }
                // No using here: on success the connection is handed to
                // PickThemeGroupAndDisposeClient, which disposes it once the returned task
                // completes.
                IMailClientApplication previousInstance = MailClientApplicationClient.ConnectToPreviousInstance(location);
                if (previousInstance != null)
                {
                    ActivateMailClientProcess(previousInstance);
                    return PickThemeGroupAndDisposeClient(previousInstance);
                }
                MessageBox.Show(owner, MailClient.ThemeEditor.Resources.UI.ErrorWhenConnectingToARunningClient, MailClient.ThemeEditor.Resources.UI.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, MailClient.ThemeEditor.Resources.UI.ErrorWhenConnectingToARunningClient + System.Environment.NewLine + ex.Message, MailClient.ThemeEditor.Resources.UI.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after any failure, after the error box, so callers get a completed task with
            // an empty string.
            return Task.FromResult(string.Empty);
        }

        public static Task<string> PickThemeGroupAndDisposeClient(IMailClientApplication client)
        {
            // The continuation runs however the pick ends, so the client is always disposed; if
            // the pick faulted, reading prev.Result throws and the returned task faults too.
            return client.PickThemeGroup().ContinueWith(prev =>
                                                            {
                                                                client.Dispose();
                                                                return prev.Result;
                                                            }
                );
        }
        
        /// <summary>
        /// On macOS the running client is asked to activate itself; elsewhere its process main
        /// window is shown and brought to the foreground through Win32 calls.
        /// </summary>
        private static void ActivateMailClientProcess(IMailClientApplication previousinstance)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                previousinstance.Activate();
            }
            else
            {
                System.Diagnostics.Process previousProcess = System.Diagnostics.Process.GetProcessById(previousinstance.ProcessId());
                Win32.ShowWindow(previousProcess.MainWindowHandle, (int)Win32.ShowWindowCommands.SW_SHOW);
                Win32.SetForegroundWindow(previousProcess.MainWindowHandle);
                Win32.SetActiveWindow(previousProcess.MainWindowHandle);
            }
        }

        public static void FakeRegistrySettingsExecutable()
        {
            var executablePath = MailClient.Program.ExecutablePath;
            int indexOfEditorAppName;
            // Swaps the editor's executable name for "MailClient.exe", dropping anything after it.
            // For example, "C:\App\X.exe" with ProductName "X" becomes "C:\App\MailClient.exe".
            // The case-sensitive match must start after position 0; otherwise the path stays
            // unchanged.
            if ((indexOfEditorAppName = executablePath.IndexOf(Application.ProductName + ".exe")) > 0)
                executablePath = string.Concat(executablePath.AsSpan(0, indexOfEditorAppName), "MailClient.exe".AsSpan());
            MailClient.Utils.RegistrySettings.FakedExecutablePath = executablePath;
        }
        #endregion
    }
}
