// Stand-in for macOS CoreGraphics' CGPoint: a point in points (origin at the bottom left in AppKit).
using ObjCRuntime;

namespace CoreGraphics;

public struct CGPoint
{
	public CGPoint(nfloat x, nfloat y)
	{
		X = x;
		Y = y;
	}

	public nfloat X { get; set; }

	public nfloat Y { get; set; }

	public override string ToString() => $"{{{X}, {Y}}}";
}
