namespace MailClient.Weather;

public class WeatherForecastDayRecord
{
}
