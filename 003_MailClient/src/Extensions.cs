using System;

namespace MailClient;

internal static class Extensions
{
    /// <summary>
    /// A null array counts as empty, so callers can skip separate null checks.
    /// </summary>
    public static bool IsNullOrEmpty(this Array array)
        => array == null || array.Length == 0;

    /// <summary>
    /// Runs the action on each item in their order; used for work that may take long (reading
    /// attachments inside a long operation), where a ForEach of List is not at hand.
    /// </summary>
    public static void LongForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (T item in items)
            action(item);
    }
}
