namespace MailClient.VObject.Values;

/// <summary>A typed value of a property.</summary>
public abstract class Value
{
}
