// Stand-in for the MacBridge.Common.Util namespace: callers import it but use none of its members, so it
// holds no public type.
namespace MacBridge.Common.Util;

internal static class UtilNamespace
{
}
