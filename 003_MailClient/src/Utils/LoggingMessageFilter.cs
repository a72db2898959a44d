/*
 * Writes a timestamped text log of window messages from the WinForms message filter and from the
 * call and call-return hooks installed by HookLogging. Hook output stays silent until one of two
 * specific message IDs is seen. That message latches logging on and starts a watchdog thread,
 * which polls about every 100 ms whether the tracked main form's window is hung. The tracked form
 * is the first one set, replaced by another main form with a handle when its handle is destroyed.
 * Most public entry points return at once unless a registry setting read once is on, and every
 * write is made under one lock.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailClient.UI;
using MailClient.UI.Forms;
using WinApi;

namespace MailClient.Utils
{
    public sealed class LoggingMessageFilter : IMessageFilter, IDisposable
    {
        /// <summary>
        /// Destination of every log line. AutoFlush makes each line reach the stream at once, and
        /// Dispose closes it.
        /// </summary>
        private readonly StreamWriter w;

        private HookLib.HookLibClass hook;
        /// <summary>
        /// Latched to true by the hooks on the trigger messages and never reset in this class, so
        /// hook logging continues from then on.
        /// </summary>
        private bool startLogging;
        private Thread watchDogThread;
        private CancellationTokenSource watchDogTokenSource;
        /// <summary>
        /// Copy of the source's token that the watchdog loop reads.
        /// </summary>
        private CancellationToken watchDogToken;
        private Form mainForm;
        /// <summary>
        /// Cached handle of mainForm, read by the watchdog; it is Zero until the form's handle
        /// exists and again after the handle is destroyed.
        /// </summary>
        private IntPtr mainFormHandle;

        private readonly object writeLock = new object();
        /// <summary>
        /// Guards mainForm and mainFormHandle across the UI thread and the watchdog thread.
        /// </summary>
        private readonly object mainFormLock = new object();

        public LoggingMessageFilter(StreamWriter w)
        {
            this.w = w;
            this.w.AutoFlush = true;
        }

        public LoggingMessageFilter(string filename) : this(new StreamWriter(filename)) { }

        /// <summary>
        /// Only the first form is kept, and later calls return until the handle-destroyed handler
        /// clears it. If the handle does not exist yet, it is cached when HandleCreated fires.
        /// </summary>
        public void SetMainForm(Form mainForm)
        {
            lock (mainFormLock)
            {
                if (this.mainForm != null)
                {
                    return;
                }

                this.mainForm = mainForm;
                if (mainForm.IsHandleCreated)
                {
                    mainFormHandle = mainForm.Handle;
                }
                else
                {
                    mainForm.HandleCreated += MainForm_HandleCreated;
                }

                mainForm.HandleDestroyed += MainForm_HandleDestroyed;
            }
        }

        private void MainForm_HandleDestroyed(object sender, EventArgs e)
        {
            lock (mainFormLock)
            {
                if (mainForm != null)
                {
                    mainForm.HandleDestroyed -= MainForm_HandleDestroyed;
                    mainFormHandle = IntPtr.Zero;

                    Form oldMainForm = mainForm;
                    mainForm = null;

                    // Looks for another main form with a live handle. SetMainForm is called while
                    // mainFormLock is already held, which works because a C# lock is re-entrant on
                    // the same thread, and mainForm is already null so the new form is accepted.
                    foreach (var mainForm in UIUtils.FindMainForms())
                    {
                        if (mainForm != oldMainForm && mainForm.IsHandleCreated)
                        {
                            SetMainForm(mainForm);
                            return;
                        }
                    }
                }
            }
        }

        private void MainForm_HandleCreated(object sender, EventArgs e)
        {
            lock (mainFormLock)
            {
                if (mainForm != null)
                {
                    mainForm.HandleCreated -= MainForm_HandleCreated;
                    mainFormHandle = mainForm.Handle;
                }
            }
        }

        /// <summary>
        /// Read once when the type initializes, so a change to the setting only takes effect after
        /// a restart.
        /// </summary>
        public static readonly bool isEnabled =
            RegistrySettings.GetValue("Shutdown", false, "Logging");

        public static bool IsEnabled { get; } = isEnabled;

        private void WatchDogThreadProc()
        {
            WmDebugWriteLine("WatchDog thread started");
            
            // Loops until cancellation, waiting up to 100 ms on the token's wait handle between
            // passes, so the Cancel call in StopWatchDog wakes it immediately.
            do
            {
                if (watchDogToken.IsCancellationRequested)
                {
                    return;
                }

                // Each pass logs whether the cached handle's window is hung. It holds mainFormLock
                // so that SetMainForm and the handle handlers cannot change the form during the
                // check.
                lock (mainFormLock)
                {
                    if (mainForm != null)
                    {
                        if (mainForm.IsHandleCreated)
                        {
                            WmDebugWriteLine("IsHungAppWindow: " + Win32.IsHungAppWindow(mainFormHandle));
                        }
                        else
                        {
                            WmDebugWriteLine("IsHungAppWindow: MainForm handle not created");
                        }
                    }
                }
            }
            while (!watchDogToken.WaitHandle.WaitOne(100) && !watchDogToken.IsCancellationRequested);
        }

        public void OnProcessExit(object sender, EventArgs e)
        {
            WmDebugWriteLine("AppDomain.ProcessExit");
        }

        #region IMessageFilter Members

        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            LogMessage(m, true);
            return false; //pass message for processing by any other handlers or message loop
        }

        #endregion

        public void HookLogging()
        {
            if (!IsEnabled)
            {
                return;
            }

            if (hook == null)
            {
                hook = new HookLib.HookLibClass();
            }

            try
            {
                // A failure in either SetHook call is logged rather than thrown. If the first call
                // succeeds and the second throws, only the first hook stays installed.
                hook.SetHook(HookLib.SWH_ID.WH_CALLWNDPROC, 0, hook_WndProc);
                hook.SetHook(HookLib.SWH_ID.WH_CALLWNDPROCRET, 0, hook_WndProcRet);
            }
            catch (Exception ex)
            {
                WmDebugWriteLine("Failed to hook WndProc: " + ex);
            }
        }

        public void UnhookLogging()
        {
            if (!IsEnabled)
            {
                return;
            }

            if (hook == null)
            {
                return;
            }

            try
            {
                hook.ClearTheHook(HookLib.SWH_ID.WH_CALLWNDPROC);
                hook.ClearTheHook(HookLib.SWH_ID.WH_CALLWNDPROCRET);
            }
            catch (Exception ex)
            {
                WmDebugWriteLine("Failed to unhook WndProc: " + ex);
            }
        }

        private void hook_WndProc(Object Sender, HookLib.HookEventArgs e)
        {
            var m = (HookLib.CWPSTRUCT) Marshal.PtrToStructure(e.lParam, typeof(HookLib.CWPSTRUCT));

            // Either of these two message IDs latches startLogging, starts the watchdog (only
            // once, see StartWatchDog) and logs the current stack; the triggering message itself
            // is then logged as well.
            if (m.message == 0x11 ||
                m.message == 0x16)
            {
                WmDebugWriteLine("Start logging hook_WndProc : msg.message == 0x11 || msg.message == 0x16");
                startLogging = true;
                StartWatchDog();
                WmDebugWriteLine(Environment.StackTrace);
            }

            if (startLogging)
            {
                LogMessage(m);
            }
        }

        private void hook_WndProcRet(Object Sender, HookLib.HookEventArgs e)
        {
            var m = (HookLib.CWPRETSTRUCT) Marshal.PtrToStructure(e.lParam, typeof(HookLib.CWPRETSTRUCT));

            // Same trigger on the return side, but here the watchdog is not started.
            if (m.message == 0x11 ||
                m.message == 0x16)
            {
                WmDebugWriteLine("Start logging hook_WndProcRet : msg.message == 0x11 || msg.message == 0x16");
                WmDebugWriteLine(Environment.StackTrace);
                startLogging = true;
            }

            if (startLogging)
            {
                LogMessage(m);
            }
        }

        private void LogMessage(HookLib.CWPRETSTRUCT m)
        {
            // Unknown message IDs get a placeholder name, and names starting with WM_GETTEXT are
            // dropped entirely so they never reach the log.
            if (!UIUtils.Messages.TryGetValue((Int32) m.message, out string message))
            {
                message = "xxxxxxxxxxxxx";
            }
            else if (message.StartsWith("WM_GETTEXT"))
            {
                return;
            }

            var threadId = AppDomain.GetCurrentThreadId();

            lock (writeLock)
            {
                try
                {
                    w.WriteLine(GetTime() + " hook after " + message +
                                " (msg = " + m.message.ToString("x") +
                                ", result = " + m.lResult.ToString("x") +
                                ", lparam = " + m.lParam.ToString("x") +
                                ", wparam = " + m.wParam.ToString("x") +
                                ", hwnd = " + m.hwnd.ToString("x") +
                                ", thread = " + threadId);
                }
                catch (EncoderFallbackException ex)
                {
                    // If the writer cannot encode the line, the exception text is written in its
                    // place.
                    w.WriteLine(ex.ToString());
                }
            }
        }

        void LogMessage(HookLib.CWPSTRUCT m)
        {
            if (!UIUtils.Messages.TryGetValue((Int32) m.message, out string message))
            {
                message = "xxxxxxxxxxxxx";
            }
            else if (message.StartsWith("WM_GETTEXT"))
            {
                return;
            }

            // Class names are read into a 100-character buffer, so longer names are truncated.
            StringBuilder className = new StringBuilder(100);
            Win32.GetClassName(m.hwnd, className, className.Capacity);
            var threadId = AppDomain.GetCurrentThreadId();

            lock (writeLock)
            {
                try
                {
                    w.WriteLine(GetTime() + " hook before " + message +
                                " (msg = " + m.message.ToString("x") +
                                ", lparam = " + m.lParam.ToString("x") +
                                ", wparam = " + m.wParam.ToString("x") +
                                ", hwnd = " + m.hwnd.ToString("x") +
                                ", title = " + GetText(m.hwnd) +
                                ", className = " + className +
                                ", thread = " + threadId);
                }
                catch (EncoderFallbackException ex)
                {
                    w.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Unpacks a WinForms Message into the overload below; PreFilterMessage calls it with
        /// before set to true.
        /// </summary>
        public void LogMessage(Message m, bool before, string customMessage = "")
        {
            if (!IsEnabled)
            {
                return;
            }

            LogMessage(m.HWnd, m.Msg, m.LParam, m.WParam, m.Result, before, customMessage);
        }

        public void LogMessage(IntPtr hWnd, int msg, IntPtr lParam, IntPtr wParam, IntPtr result, bool before, string customMessage = "")
        {
            if (!IsEnabled)
            {
                return;
            }

            if (!UIUtils.Messages.TryGetValue(msg, out string message))
            {
                message = "xxxxxxxxxxxxx";
            }
            else if (message.StartsWith("WM_GETTEXT"))
            {
                return;
            }

            StringBuilder className = new StringBuilder(100);
            Win32.GetClassName(hWnd, className, className.Capacity);

            lock (writeLock)
            {
                // The result is appended only when before is false, and the custom text only when
                // it is non-empty.
                w.WriteLine(GetTime() + (before ? " wndproc before " : " wndproc after ") + message +
                            " (msg = " + msg.ToString("x") +
                            ", lparam = " + lParam.ToString("x") +
                            ", wparam = " + wParam.ToString("x") +
                            ", hwnd = " + hWnd.ToString("x") +
                            ", className = " + className +
                            (string.IsNullOrEmpty(customMessage) ? "" : ", custom = " + customMessage) +
                            (before ? "" : ", result = " + result.ToString("x")) +
                            ")");
            }
        }

        public void StartWatchDog()
        {
            if (!IsEnabled)
            {
                return;
            }

            // Only one watchdog thread is created; further calls while it runs do nothing.
            if (watchDogThread == null)
            {
                watchDogTokenSource = new CancellationTokenSource();
                watchDogToken = watchDogTokenSource.Token;
                watchDogThread = new Thread(WatchDogThreadProc);
                watchDogThread.Start();
            }
        }

        public void StopWatchDog()
        {
            if (!IsEnabled)
            {
                return;
            }

            if (watchDogThread != null)
            {
                // Cancel wakes the loop and Join waits for the thread to finish. Only then is the
                // token source disposed, because the thread waits on its wait handle until it
                // exits.
                watchDogTokenSource.Cancel();
                watchDogThread.Join();
                watchDogThread = null;
                watchDogTokenSource.Dispose();
                watchDogTokenSource = null;
                WmDebugWriteLine("WatchDog thread exited");
            }
        }

        public void WmDebugWriteLine(string text)
        {
            if (!IsEnabled)
            {
                return;
            }

            // An IOException from writing is swallowed so that a logging failure does not break
            // the caller.
            try
            {
                lock (writeLock)
                {
                    w.WriteLine(GetTime() + "  " + text);
                }
            }
            catch (IOException) { }
        }

        private static string GetTime()
        {
            return DateTime.Now.ToString("dd.M.yyyy HH:mm:ss.fff");
        }

        private static string GetText(IntPtr hWnd)
        {
            // Stays -5 if GetWindowTextLength itself throws, so the value attached to the rethrown
            // exception shows how far the call got.
            int length = -5;

            try
            {
                length = Win32.GetWindowTextLength(hWnd);

                if (length < 0)
                {
                    return string.Empty;
                }

                // Text is capped at 999 characters, and the buffer gets one extra slot for the
                // terminating null; for example, a 12-character title gets capacity 13.
                if (length > 999)
                {
                    length = 999;
                }

                StringBuilder sb = new StringBuilder(length + 1);
                Win32.GetWindowText(hWnd, sb, sb.Capacity);

                return sb.ToString();
            }
            catch (Exception e)
            {
                e.Data.Add("length", length);
                throw;
            }
        }

        /// <summary>
        /// Removes the hooks before closing the writer, and the writer is closed even when the
        /// caller supplied it.
        /// </summary>
        public void Dispose()
        {
            UnhookLogging();
            w.Close();
        }
    }
}
