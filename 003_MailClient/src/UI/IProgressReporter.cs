/*
 * Reports progress and completion with the BackgroundWorker event types. ProgressChangedEventArgs
 * carries the percentage and user state. RunWorkerCompletedEventArgs carries the result, error and
 * cancelled flag passed to ReportCompleted.
 */
using System;
using System.ComponentModel;
namespace MailClient.UI;

public interface IProgressReporter
{
    event ProgressChangedEventHandler ProgressChanged;

    event RunWorkerCompletedEventHandler Completed;

    void ReportProgress(int percentage);

    void ReportProgress(int percentage, object userState);

    void ReportCompleted();

    void ReportCompleted(object result, Exception error, bool cancelled);
}
