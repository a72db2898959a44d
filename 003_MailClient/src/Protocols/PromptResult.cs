namespace MailClient.Protocols;

/// <summary>The choice the user made in a prompt.</summary>
public class PromptResult<T>
{
	public PromptResult(T value)
	{
		Value = value;
	}

	public T Value { get; }
}
