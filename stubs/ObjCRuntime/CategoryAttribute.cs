// Stand-in for macOS ObjCRuntime's CategoryAttribute: marks a static class whose exported extension methods add selectors to an Objective-C class.
namespace ObjCRuntime;

[AttributeUsage(AttributeTargets.Class)]
public class CategoryAttribute : Attribute
{
	public CategoryAttribute(Type type)
	{
		Type = type;
	}

	public Type Type { get; }
}
