// Stand-in for the WinApi.Shlwapi namespace (shell light-weight API): callers import it but use
// none of its members, so it holds no public type.
namespace WinApi.Shlwapi;

internal static class ShlwapiNamespace
{
}
