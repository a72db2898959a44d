using MailClient.Resources.Weather;
using MailClient.Weather.Objects;

namespace MailClient.Weather;

/// <summary>
/// The source of the weather forecast shown in the calendar.
/// </summary>
public interface IWeatherProvider
{
	/// <summary>
	/// The forecast for the stored location, or null when there is none (no location, no answer).
	/// </summary>
	Task<WeatherForecastDto?> GetWeatherAsync(CancellationToken cancellationToken);

	/// <summary>
	/// The location chosen in the settings, or null.
	/// </summary>
	WeatherLocation? GetStoredWeatherLocation();

	/// <summary>
	/// The icon for one of the provider's weather codes.
	/// </summary>
	WeatherIcon GetWeatherIconForCode(int code);
}
