// Stand-in for macOS Foundation's ExportAttribute: names the Objective-C selector a member answers (see ObjCRuntime.MessageSender).
namespace Foundation;

[AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
public class ExportAttribute : Attribute
{
	public ExportAttribute(string selector)
	{
		Selector = selector;
	}

	public string Selector { get; }
}
