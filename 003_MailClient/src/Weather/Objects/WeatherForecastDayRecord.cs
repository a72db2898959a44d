using MailClient.UI.Controls.Calendar;

namespace MailClient.Weather.Objects;

/// <summary>
/// The forecast of one day: its day and its night.
/// </summary>
public record WeatherForecastDayRecord(DateOnly Date, WeatherForecastPartRecord Day, WeatherForecastPartRecord Night);
