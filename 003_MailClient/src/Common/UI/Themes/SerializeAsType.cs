namespace MailClient.Common.UI.Themes;

/// <summary>
/// Names the concrete type a theme stores for an interface-typed property; the theme editor
/// lists that type's properties.
/// </summary>
[AttributeUsage(AttributeTargets.Property, Inherited = true)]
public class SerializeAsType : Attribute
{
	public Type TargetType { get; }

	public SerializeAsType(Type targetType)
	{
		TargetType = targetType;
	}
}
