namespace MailClient.Weather;

public interface IWeatherProvider
{
}
