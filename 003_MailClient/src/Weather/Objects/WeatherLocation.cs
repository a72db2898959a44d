namespace MailClient.Weather.Objects;

/// <summary>
/// The place that the forecast is for; Key identifies it at the weather provider.
/// </summary>
public record WeatherLocation(string Key, string Name);
