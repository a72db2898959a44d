// Stand-in for macOS ObjCRuntime (the macOS host that these machines lack).
namespace ObjCRuntime;

public struct nfloat
{
}
