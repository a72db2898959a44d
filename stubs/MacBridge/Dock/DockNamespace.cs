// Stand-in for the MacBridge.Dock namespace: callers import it but use none of its members, so it
// holds no public type.
namespace MacBridge.Dock;

internal static class DockNamespace
{
}
