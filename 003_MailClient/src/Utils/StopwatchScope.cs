/*
 * Times a scope: the stopwatch starts in the constructor and stops on Dispose, so a using block
 * bounds the span.
 */
using System;
using System.Diagnostics;

namespace MailClient.Utils;

public class StopwatchScope : IDisposable
{
    Stopwatch stopwatch;
    string context;
    public StopwatchScope(string context)
    {
        this.context = context;
        stopwatch = new Stopwatch();
        stopwatch.Start();
    }

    public void Dispose()
    {
        stopwatch.Stop();
    }
}
