namespace MailClient.VObject;

/// <summary>The components nested in a component.</summary>
public class ComponentCollection : List<Component>
{
	/// <summary>The first component of the type given; null when there is none.</summary>
	public T? Find<T>() where T : Component => this.OfType<T>().FirstOrDefault();

	public IEnumerable<T> FindAll<T>() where T : Component => this.OfType<T>();

	/// <summary>The first component of the name given; null when there is none.</summary>
	public Component? Find(string name) => this.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
}
