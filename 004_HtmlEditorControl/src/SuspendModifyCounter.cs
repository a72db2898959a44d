/*
 * Thread-safe nesting counters per browser frame, keyed by frame identifier plus URL. Inc and Dec
 * report only the moves into and out of suspension. Frames whose URL matches an ignore entry,
 * compared without case, are never counted.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Xilium.CefGlue;

namespace HtmlEditorControl;

internal class SuspendModifyCounter
{
    private ConcurrentDictionary<string, int> counters = new();
    private string[] ignoreUrls;

    public SuspendModifyCounter(string[] ignoreUrls = null)
    {
        this.ignoreUrls = ignoreUrls ?? [];
    }

    /// <summary>
    /// True only when the count becomes 1: the first call goes 0 to 1 and returns true, the second
    /// goes 1 to 2 and returns false.
    /// </summary>
    public bool Inc(CefFrame frame) => !Ignore(frame) && 1 == counters.AddOrUpdate(Key(frame), 1, (k, v) => v + 1);

    /// <summary>
    /// True when the count reaches 0; for a frame with no entry it stores 0 and also returns true.
    /// </summary>
    public bool Dec(CefFrame frame) => !Ignore(frame) && counters.AddOrUpdate(Key(frame), 0, (k, v) => v - 1) == 0;

    public int Count(CefFrame frame) => counters.TryGetValue(Key(frame), out var c) ? c : 0;

    public void Clear(CefFrame frame) => counters.TryRemove(Key(frame), out _);

    public void Clear() => counters.Clear();

    private bool Ignore(CefFrame frame) => ignoreUrls.Any(url => url.Equals(frame.Url, StringComparison.InvariantCultureIgnoreCase));

    private string Key(CefFrame frame) => $"{frame.Identifier}-{frame.Url}";
}
