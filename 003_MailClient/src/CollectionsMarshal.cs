using System.Reflection;

namespace MailClient;

/// <summary>Direct access to the storage of a <see cref="List{T}"/>, as in .NET 5.</summary>
public static class CollectionsMarshal
{
	private static class Fields<T>
	{
		public static readonly FieldInfo Items = typeof(List<T>).GetField("_items", BindingFlags.Instance | BindingFlags.NonPublic)!;
		public static readonly FieldInfo Size = typeof(List<T>).GetField("_size", BindingFlags.Instance | BindingFlags.NonPublic)!;
		public static readonly FieldInfo Version = typeof(List<T>).GetField("_version", BindingFlags.Instance | BindingFlags.NonPublic)!;
	}

	/// <summary>A span over the list's items; it stays valid until the list grows.</summary>
	public static Span<T> AsSpan<T>(List<T>? list)
		=> list == null ? default : new Span<T>((T[])Fields<T>.Items.GetValue(list), 0, list.Count);

	/// <summary>Sets the number of items, growing the list's storage as needed; new items are default values.</summary>
	public static void SetCount<T>(List<T> list, int count)
	{
		if (count < 0)
			throw new ArgumentOutOfRangeException(nameof(count));
		if (count > list.Capacity)
			list.Capacity = count;
		if (count < list.Count)
			Array.Clear((T[])Fields<T>.Items.GetValue(list), count, list.Count - count);
		Fields<T>.Size.SetValue(list, count);
		if (Fields<T>.Version != null)
			Fields<T>.Version.SetValue(list, (int)Fields<T>.Version.GetValue(list) + 1);
	}
}
