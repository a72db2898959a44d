namespace MailClient.Weather;

public class EMWeatherProviderService
{
}
