/*
 * A memberless attribute that any target may carry several times.
 */
namespace MailClient.Tests;

[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
public class FactAttribute : Attribute
{
}
