namespace MailClient.QuickActions;

/// <summary>A step of a quick action needs a step that does not come before it (a recipient step without a message to compose...).</summary>
public class QuickActionDependencyException : Exception
{
	public QuickActionDependencyException(string message)
		: base(message)
	{
	}
}
