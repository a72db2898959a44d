// Stand-in for macOS CoreGraphics' CGRect: an origin and a size.
using ObjCRuntime;

namespace CoreGraphics;

public struct CGRect
{
	public CGRect(nfloat x, nfloat y, nfloat width, nfloat height)
	{
		Location = new CGPoint(x, y);
		Size = new CGSize(width, height);
	}

	public CGPoint Location { get; set; }

	public CGSize Size { get; set; }

	/// <summary>
	/// Unlike the platform's CGRect, X, Y, Width and Height are read-only.
	/// </summary>
	public nfloat X => Location.X;

	public nfloat Y => Location.Y;

	public nfloat Width => Size.Width;

	public nfloat Height => Size.Height;

	public nfloat GetMidX() => X + Width / 2;

	public nfloat GetMidY() => Y + Height / 2;

	public bool Contains(CGPoint point) => point.X >= X && point.X < X + Width && point.Y >= Y && point.Y < Y + Height;

	public override string ToString() => $"{{{Location}, {Size}}}";
}
