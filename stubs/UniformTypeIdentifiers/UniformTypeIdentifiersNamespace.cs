// Stand-in for the UniformTypeIdentifiers namespace: callers import it but use none of its members (on this host
// UTType and UTTypes are in Foundation), so it holds no public type.
namespace UniformTypeIdentifiers;

internal static class UniformTypeIdentifiersNamespace
{
}
