using System.Buffers;

namespace MailClient.Utils.Buffers;

public static class ArrayPoolExtensions
{
	/// <summary>Rents an array of at least <paramref name="minimumLength"/> items; disposing the result returns it to the pool.</summary>
	public static RefDisposable<T> RefRent<T>(this ArrayPool<T> pool, int minimumLength, out T[] array)
	{
		array = pool.Rent(minimumLength);
		return new RefDisposable<T>(pool, array);
	}

	/// <summary>Gives a rented array back to its pool when disposed.</summary>
	public readonly struct RefDisposable<T> : IDisposable
	{
		private readonly ArrayPool<T> pool;
		private readonly T[] array;

		public RefDisposable(ArrayPool<T> pool, T[] array)
		{
			this.pool = pool;
			this.array = array;
		}

		public void Dispose() => pool?.Return(array);
	}
}
