using MailClient.Accounts;
using MailClient.Updates;

namespace MailClient.Weather;

/// <summary>The weather forecasts of the product's own weather service.</summary>
public class EMWeatherProviderService : IWeatherProvider
{
	private readonly IInteractionController interactionController;
	private readonly MailClient.Settings.Settings settings;
	private readonly IUpdateManager updateManager;

	public EMWeatherProviderService(IInteractionController interactionController, MailClient.Settings.Settings settings, IUpdateManager updateManager)
	{
		this.interactionController = interactionController;
		this.settings = settings;
		this.updateManager = updateManager;
	}
}
