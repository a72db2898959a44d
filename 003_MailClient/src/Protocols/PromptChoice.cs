namespace MailClient.Protocols;

/// <summary>One answer offered by a prompt: the button text and what choosing it yields.</summary>
public class PromptChoice<T>
{
	public PromptChoice(string name, T value)
	{
		Name = name;
		Result = new PromptResult<T>(value);
	}

	public string Name { get; }

	public PromptResult<T> Result { get; }
}
