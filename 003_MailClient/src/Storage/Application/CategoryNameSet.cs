namespace MailClient.Storage.Application;

/// <summary>
/// The category names of an item: a set (names compared without case) that the domain interfaces see as a list.
/// </summary>
public class CategoryNameSet : HashSet<string>, IList<string>
{
	public CategoryNameSet()
		: base(StringComparer.OrdinalIgnoreCase)
	{
	}

	public string this[int index]
	{
		get => this.ElementAt(index);
		set
		{
			Remove(this[index]);
			Add(value);
		}
	}

	public int IndexOf(string item)
	{
		int index = 0;
		foreach (var name in this)
		{
			if (Comparer.Equals(name, item))
				return index;
			index++;
		}
		return -1;
	}

	/// <summary>Adds the name (a set keeps no positions).</summary>
	public void Insert(int index, string item) => Add(item);

	public void RemoveAt(int index) => Remove(this[index]);

	public void ForEach(Action<string> action)
	{
		foreach (var name in this.ToList())
			action(name);
	}
}
