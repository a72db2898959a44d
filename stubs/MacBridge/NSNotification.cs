// Stand-in for the Mac bridge's MacBridge.NSNotification: notification names that callers import
// statically; none of them is used, so it holds no members.
namespace MacBridge;

public static class NSNotification
{
}
