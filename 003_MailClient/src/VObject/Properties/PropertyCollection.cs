namespace MailClient.VObject.Properties;

/// <summary>The properties of a component, in their order.</summary>
public class PropertyCollection : List<Property>
{
	/// <summary>The first property of the type given (and of the name, when one is given); null when there is none.</summary>
	public T? Find<T>(string? name = null) where T : Property
		=> this.OfType<T>().FirstOrDefault(p => name == null || p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

	public IEnumerable<T> FindAll<T>(string? name = null) where T : Property
		=> this.OfType<T>().Where(p => name == null || p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

	/// <summary>The first property of the name given; null when there is none.</summary>
	public Property? Find(string name) => this.FirstOrDefault(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

	/// <summary>Puts <paramref name="property"/> in place of every property of its name (removes them when it is null).</summary>
	public void Set(string name, Property? property)
	{
		int index = FindIndex(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		RemoveAll(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		if (property != null)
			Insert(index < 0 ? Count : Math.Min(index, Count), property);
	}
}
