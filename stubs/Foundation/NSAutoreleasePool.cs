// Stand-in for macOS Foundation's NSAutoreleasePool: a scope for autoreleased native objects; managed objects are collected by the garbage collector, so leaving the scope releases nothing more.
namespace Foundation;

public class NSAutoreleasePool : NSObject
{
}
