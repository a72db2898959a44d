// Stand-in for macOS ObjCRuntime's nfloat: the native floating point type (a double on 64-bit macOS).
using System.Globalization;

namespace ObjCRuntime;

public readonly struct nfloat : IEquatable<nfloat>, IComparable<nfloat>
{
	private readonly double value;

	public nfloat(double value)
	{
		this.value = value;
	}

	public double Value => value;

	public static implicit operator nfloat(int value) => new nfloat(value);
	public static implicit operator nfloat(long value) => new nfloat(value);
	public static implicit operator nfloat(float value) => new nfloat(value);
	/// <summary>
	/// Implicit here, so a double needs no cast; the platform's nfloat, like NFloat, converts from
	/// double only with an explicit cast.
	/// </summary>
	public static implicit operator nfloat(double value) => new nfloat(value);
	public static implicit operator double(nfloat value) => value.value;
	public static explicit operator float(nfloat value) => (float)value.value;
	public static explicit operator int(nfloat value) => (int)value.value;
	public static explicit operator long(nfloat value) => (long)value.value;

	public static nfloat operator +(nfloat left, nfloat right) => new nfloat(left.value + right.value);
	public static nfloat operator -(nfloat left, nfloat right) => new nfloat(left.value - right.value);
	public static nfloat operator *(nfloat left, nfloat right) => new nfloat(left.value * right.value);
	public static nfloat operator /(nfloat left, nfloat right) => new nfloat(left.value / right.value);
	public static nfloat operator -(nfloat value) => new nfloat(-value.value);
	public static bool operator ==(nfloat left, nfloat right) => left.value == right.value;
	public static bool operator !=(nfloat left, nfloat right) => left.value != right.value;
	public static bool operator <(nfloat left, nfloat right) => left.value < right.value;
	public static bool operator >(nfloat left, nfloat right) => left.value > right.value;
	public static bool operator <=(nfloat left, nfloat right) => left.value <= right.value;
	public static bool operator >=(nfloat left, nfloat right) => left.value >= right.value;

	public bool Equals(nfloat other) => value.Equals(other.value);
	public override bool Equals(object? obj) => obj is nfloat other && Equals(other);
	public override int GetHashCode() => value.GetHashCode();
	public int CompareTo(nfloat other) => value.CompareTo(other.value);
	public override string ToString() => value.ToString(CultureInfo.CurrentCulture);
}
