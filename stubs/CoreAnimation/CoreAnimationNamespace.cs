// Stand-in for the CoreAnimation namespace: callers import it but use none of its members, so it
// holds no public type.
namespace CoreAnimation;

internal static class CoreAnimationNamespace
{
}
