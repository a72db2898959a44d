namespace MailClient.Weather.Objects;

/// <summary>
/// The forecast of a day or a night: the provider's weather code (see
/// IWeatherProvider.GetWeatherIconForCode), a short description and the lowest and highest
/// temperature.
/// </summary>
public record WeatherForecastPartRecord(int Icon, string Description, double TemperatureMin, double TemperatureMax);
