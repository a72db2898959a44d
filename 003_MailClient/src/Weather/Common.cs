namespace MailClient.Weather;

/// <summary>
/// Temperature conversions of the forecasts.
/// </summary>
public static class Common
{
	public static double ConvertToCelsius(double fahrenheit) => (fahrenheit - 32) * 5 / 9;

	public static double ConvertToFahrenheit(double celsius) => celsius * 9 / 5 + 32;
}
