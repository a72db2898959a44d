// Stand-in for macOS ObjCRuntime's Class: runtime-wide class settings.
namespace ObjCRuntime;

public static class Class
{
	/// <summary>
	/// Whether a failing native initializer throws; the stand-in's initializers do not fail, so
	/// the setting is only kept.
	/// </summary>
	public static bool ThrowOnInitFailure { get; set; } = true;
}
