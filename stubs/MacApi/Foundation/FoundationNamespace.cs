// Stand-in for the MacApi.Foundation namespace of the MacApi bridge: callers import it but use
// none of its members, so it holds no public type.
namespace MacApi.Foundation;

internal static class FoundationNamespace
{
}
