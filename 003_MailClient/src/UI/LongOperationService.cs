using System;
using MailClient.Logging;
using MailClient.UI.Forms;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MailClient.UI
{
    public class LongOperationService : ILongOperationService
    {
        /// <summary>
        /// Static, so HideFormsForAction reaches the dialogs opened by every instance.
        /// </summary>
        private static readonly List<FormLongOperation> openedForms = new List<FormLongOperation>();

        public const int Timeout = 2000;

        private readonly IWin32Window parent;

        public bool RequireUIThread => true;

        /// <summary>
        /// The progress of the operation that runs now; it starts again from zero with each operation.
        /// </summary>
        public LongOperationManager Manager { get; } = new LongOperationManager();

        public void HideFormsForAction(System.Action action)
        {
            foreach (var form in openedForms) form.Opacity = 0;
            action();
            foreach (var form in openedForms) form.Opacity = 1;
        }

        public LongOperationService() {}

        public LongOperationService(IWin32Window parent)
        {
            this.parent = parent;
        }
        /// <summary>
        /// The operation gets CancellationToken.None and the dialog shows no cancel option.
        /// </summary>
        void ILongOperationService.InitOperation(string name, System.Action operation)
        {
            InitOperation(name, ct =>
            {
                operation.Invoke();
                return Task.FromResult(true);
            }, cancellable: false);
        }
        /// <summary>
        /// Cancellable by default, unlike the plain Action overload above.
        /// </summary>
        bool ILongOperationService.InitOperation(string name, System.Action<CancellationToken> operation)
        {
            return InitOperation<bool>(name, ct =>
            {
                operation.Invoke(ct);
                return Task.FromResult(true);
            });
        }
        T ILongOperationService.AwaitTaskAsLongOperation<T>(string name, System.Func<CancellationToken, Task<T>> operation)
        {
            return InitOperation(name, operation);
        }
        T ILongOperationService.AwaitTaskAsLongOperation<T>(string name, Task<T> operation)
        {
            // The task is already running, so it can only be awaited, not cancelled.
            return InitOperation(name, ct => operation, cancellable: false);
        }

        public void InitOperation(string name, System.Action operation, bool noActivate = false)
        {
            InitOperation(name, ct =>
            {
                operation.Invoke();
                return Task.FromResult(true);
            }, cancellable: false, noActivate: noActivate);
        }

        /// <summary>
        /// With showLongOperationForm false no form is shown (for callers on the UI thread, where
        /// the form would hang): the operation runs here, under the wait cursor, and nothing can
        /// cancel it.
        /// </summary>
        public bool InitOperation(string name, System.Action<CancellationToken> operation, bool noActivate = false, bool showLongOperationForm = true)
        {
            if (!showLongOperationForm)
            {
                var originalCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    operation.Invoke(CancellationToken.None);
                }
                finally
                {
                    Cursor.Current = originalCursor;
                }
                return true;
            }

            return InitOperation(name, ct =>
            {
                operation.Invoke(ct);
                return Task.FromResult(true);
            }, noActivate: noActivate);
        }

        public bool InitOperation(string name, System.Func<CancellationToken, Task<bool>> operation, bool noActivate = false)
        {
            return InitOperation<bool>(name, operation, noActivate: noActivate);
        }

        /// <summary>
        /// Executes an asynchronous operation with a cancellable progress dialog.
        /// </summary>
        /// <remarks>
        /// If the operation takes less than <see cref="Timeout"/> milliseconds, the dialog will not be shown.
        /// </remarks>
        /// <typeparam name="T">Type of the result of the operation.</typeparam>
        /// <param name="name">Name of the operation to be shown by the dialog.</param>
        /// <param name="operation">Delegate of the operation to execute.</param>
        /// <param name="cancellable">
        /// True to indicate if the operation is cancellable, 
        /// meaning that passed cancellationToken will be 
        /// cancelled when the cancellation of the operation is requested by the user.
        /// </param>
        private T InitOperation<T>(string name, System.Func<CancellationToken, Task<T>> operation, bool cancellable = true, bool noActivate = false)
        {
            T result;
            // Owner order is the explicit parent, then the active form, then a found top-level
            // form. A null owner centres the dialog on screen.
            IWin32Window win = this.parent ?? Form.ActiveForm ?? (UIUtils.FindTopLevelForm());

            var cancellationTokenSource = new CancellationTokenSource();
            Manager.Reset();

            var originalCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Required because the dialog is closed through
            // TaskScheduler.FromCurrentSynchronizationContext on this thread.
            if (SynchronizationContext.Current == null)
            {
                throw new InvalidOperationException("The current thread doesn't have a valid synchronization context");
            }

            Exception exception = null;
            result = default(T);
            // The work runs on the thread pool so this thread can wait and then pump the modal
            // dialog. Exceptions are captured, so Wait never throws.
            var task = Task.Run(async () =>
            {
                try
                {
                    // ConfigureAwait(false) keeps the continuation off this thread, which is
                    // blocked in Wait. Posting back to it would deadlock.
                    result = await operation(cancellable ? cancellationTokenSource.Token : CancellationToken.None).ConfigureAwait(false);
                }
                catch (System.Exception ex)
                {
                    exception = ex;
                }
            });

            // Blocks for up to 2000 ms. An operation finishing within that time never shows a
            // dialog.
            if (!task.Wait(Timeout))
            {
                if (Win7TaskbarUtils.IsSupported)
                {
                    Win7TaskbarUtils.ShowInfiniteProgress();
                }

                Log.WriteLine($"Opening Long Operation Form ['{name}', cancellable:{cancellable}]");
                using (var form = new FormLongOperation(name, cancellable, noActivate))
                {
                    openedForms.Add(form);
                    form.CancelButtonClick += (sender, e) =>
                    {
                        // This only reaches the operation when it is cancellable. Otherwise it was
                        // given CancellationToken.None.
                        cancellationTokenSource.Cancel();
                    };
                    form.Shown += (sender, e) =>
                    {
                        // Scheduled once the dialog is shown, so Close cannot run before
                        // ShowDialog starts. If the task has already finished, the close is simply
                        // posted to this thread.
                        _ = task.ContinueWith(t => { form.Close(); }, TaskScheduler.FromCurrentSynchronizationContext());
                    };

                    if (win == null)
                    {
                        form.StartPosition = FormStartPosition.CenterScreen;
                    }

                    form.ShowDialog(win);
                    openedForms.Remove(form);
                }

                Log.WriteLine($"Long Operation Form closed ['{name}']");
                if (Win7TaskbarUtils.IsSupported)
                {
                    Win7TaskbarUtils.StopProgress();
                }
            }

            Cursor.Current = originalCursor;

            // A cancelled cancellable operation returns default(T), for example false in the bool
            // overloads. Cancellation of a non-cancellable one is rethrown like any other
            // exception.
            if (exception is System.OperationCanceledException && cancellable)
            {
                return default(T);
            }

            if (exception != null)
            {
                // Wrapping keeps the original exception and its stack trace as InnerException.
                throw new TargetInvocationException(exception);
            }

            return result;
        }
    }
}
