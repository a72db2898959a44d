namespace Xilium.CefGlue;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class RegisterAttribute : Attribute
{
}
