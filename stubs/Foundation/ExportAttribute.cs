// Stand-in for macOS Foundation (the macOS host that these machines lack).
namespace Foundation;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class ExportAttribute : Attribute
{
}
