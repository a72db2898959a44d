namespace MailClient;

/// <summary>
/// The bit counting of .NET's System.Numerics.BitOperations, which .NET Framework 4.8 keeps
/// internal; code under the MailClient namespace finds this one first.
/// </summary>
internal static class BitOperations
{
	/// <summary>
	/// The number of bits set in <paramref name="value"/>.
	/// </summary>
	public static int PopCount(uint value)
	{
		value -= (value >> 1) & 0x55555555u;
		value = (value & 0x33333333u) + ((value >> 2) & 0x33333333u);
		value = (value + (value >> 4)) & 0x0F0F0F0Fu;
		return (int)((value * 0x01010101u) >> 24);
	}
}
