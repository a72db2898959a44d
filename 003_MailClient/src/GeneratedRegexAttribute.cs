namespace MailClient;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class GeneratedRegexAttribute : Attribute
{
}
