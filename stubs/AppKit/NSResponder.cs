// Stand-in for macOS AppKit (the macOS host that these machines lack).
namespace AppKit;

public class NSResponder
{
}
