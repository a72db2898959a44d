using MailClient.Accounts;
using MailClient.UI.Forms;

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

	private MailClient.UI.Forms.IChatAIService? chatService;

	/// <summary>
	/// The service that writes texts (replies, summaries): the product's own service, the only one
	/// the program has, made on first use and kept.
	/// </summary>
	public MailClient.UI.Forms.IChatAIService GetChatService() => chatService ??= new zaltaVikService(new HttpClient());
}
