namespace MailClient.Weather.Objects;

/// <summary>
/// The units of a forecast; Temperature is "C" or "F".
/// </summary>
public record WeatherUnits(string Temperature);
