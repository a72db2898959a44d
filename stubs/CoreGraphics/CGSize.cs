// Stand-in for macOS CoreGraphics (the macOS host that these machines lack).
namespace CoreGraphics;

public class CGSize
{
}
