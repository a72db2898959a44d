// Stand-in for macOS CoreGraphics' CGSize: a width and a height in points.
using ObjCRuntime;

namespace CoreGraphics;

public struct CGSize
{
	public CGSize(nfloat width, nfloat height)
	{
		Width = width;
		Height = height;
	}

	public nfloat Width { get; set; }

	public nfloat Height { get; set; }

	public override string ToString() => $"{{{Width}, {Height}}}";
}
