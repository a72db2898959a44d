using MailClient.WebServices;

namespace MailClient.UI.Mail;

/// <summary>Translates messages with the translation services, each marked whether it is the preferred one.</summary>
public class TranslateHelper
{
	private readonly MailClient.Settings.Settings settings;
	private readonly List<(ITranslatorService Service, bool Preferred)> services;
	private readonly TranslateHelperLoader loader;

	public TranslateHelper(MailClient.Settings.Settings settings, List<(ITranslatorService Service, bool Preferred)> services, TranslateHelperLoader loader)
	{
		this.settings = settings;
		this.services = services;
		this.loader = loader;
	}
}
