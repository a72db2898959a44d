// Stand-in for macOS Foundation's RegisterAttribute: the Objective-C class name a managed class is registered under.
namespace Foundation;

[AttributeUsage(AttributeTargets.Class)]
public class RegisterAttribute : Attribute
{
	public RegisterAttribute()
	{
	}

	public RegisterAttribute(string name)
	{
		Name = name;
	}

	public string? Name { get; set; }

	public bool IsWrapper { get; set; }
}
