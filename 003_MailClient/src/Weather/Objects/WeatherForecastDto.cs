namespace MailClient.Weather.Objects;

/// <summary>
/// A weather forecast: the days ahead and the units that the values are in.
/// </summary>
public record WeatherForecastDto(IReadOnlyList<WeatherForecastDayRecord> Forecast, WeatherUnits Units);
