using System;

namespace MailClient;

internal static class Extensions
{
    /// <summary>
    /// A null array counts as empty, so callers can skip separate null checks.
    /// </summary>
    public static bool IsNullOrEmpty(this Array array)
        => array == null || array.Length == 0;
}
