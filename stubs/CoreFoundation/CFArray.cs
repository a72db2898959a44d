// Stand-in for macOS CoreFoundation (the macOS host that these machines lack).
namespace CoreFoundation;

public static class CFArray
{
}
