// Stand-in for the MacBridge.AppKit namespace: callers import it but use none of its members, so it
// holds no public type.
namespace MacBridge.AppKit;

internal static class AppKitNamespace
{
}
