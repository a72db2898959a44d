// Stand-in for the Mac bridge's MacBridge.WindowsFormsBridge: Windows Forms helpers that callers
// import statically; none of them is used, so it holds no members.
namespace MacBridge;

public static class WindowsFormsBridge
{
}
