using MailClient.Accounts;

namespace MailClient.Protocols.AI;

/// <summary>The AI services the program can use, the brand's preferred one first.</summary>
public class AIServiceManager
{
	private readonly string preferredService;
	private readonly IInteractionController interactionController;
	private readonly Func<string> getPersonalString;

	public AIServiceManager(string preferredService, IInteractionController interactionController, Func<string> getPersonalString)
	{
		this.preferredService = preferredService;
		this.interactionController = interactionController;
		this.getPersonalString = getPersonalString;
	}
}
