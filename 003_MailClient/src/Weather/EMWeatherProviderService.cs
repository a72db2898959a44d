using System.Globalization;
using System.Net.Http;
using System.Text.Json;
using MailClient.Accounts;
using MailClient.Resources.Weather;
using MailClient.UI.Controls.Calendar;
using MailClient.Updates;
using MailClient.Weather.Objects;

namespace MailClient.Weather;

/// <summary>The weather forecasts of the product's own weather service.</summary>
/// <remarks>
/// The service is asked at the product's web API (weather/forecast) for the location stored in the settings
/// (WeatherLocationKey, WeatherLocationName), in the units the user reads (UseCelsiusWeatherFormat, else the
/// region's). Its weather codes are the usual forecast icon numbers: 1-5 sunny to hazy, 6-8 cloudy, 11 fog,
/// 12-14 and 18 rain, 15-17 storms, 19-29 snow and ice, 30-32 hot, cold and windy, 33-38 the night's, 39-44
/// showers, storms and snow by night.
/// </remarks>
public class EMWeatherProviderService : IWeatherProvider
{
	private const string LocationKeySetting = "WeatherLocationKey";
	private const string LocationNameSetting = "WeatherLocationName";

	private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

	private readonly IInteractionController interactionController;
	private readonly MailClient.Settings.Settings settings;
	private readonly IUpdateManager updateManager;

	public EMWeatherProviderService(IInteractionController interactionController, MailClient.Settings.Settings settings, IUpdateManager updateManager)
	{
		this.interactionController = interactionController;
		this.settings = settings;
		this.updateManager = updateManager;
	}

	public WeatherLocation? GetStoredWeatherLocation()
	{
		var key = settings.GetDynamicKeyStringValue(LocationKeySetting, string.Empty);
		if (string.IsNullOrEmpty(key))
			return null;
		return new WeatherLocation(key, settings.GetDynamicKeyStringValue(LocationNameSetting, key));
	}

	public async Task<WeatherForecastDto?> GetWeatherAsync(CancellationToken cancellationToken)
	{
		var location = GetStoredWeatherLocation();
		if (location == null)
			return null;

		if (!settings.TryGetUseCelsiusWeatherFormat(out bool useCelsius))
			useCelsius = RegionInfo.CurrentRegion.IsMetric;

		var url = MailClient.Remote.RestApiClient.BASE_URL + "weather/forecast"
			+ "?location=" + Uri.EscapeDataString(location.Key)
			+ "&units=" + (useCelsius ? "C" : "F")
			+ "&language=" + Uri.EscapeDataString(CultureInfo.CurrentUICulture.Name)
			+ "&clientTag=" + Uri.EscapeDataString(updateManager.ClientTag ?? string.Empty);

		string json;
		try
		{
			using var response = await httpClient.GetAsync(url, cancellationToken).ConfigureAwait(false);
			if (!response.IsSuccessStatusCode)
				return null;
			json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		}
		catch (HttpRequestException)
		{
			return null;
		}
		catch (TaskCanceledException) when (!cancellationToken.IsCancellationRequested)
		{
			// The request timed out: no answer.
			return null;
		}

		return ParseForecast(json);
	}

	/// <summary>
	/// The forecast of the service's answer: {"units":{"temperature":"C"},"forecast":[{"date":"yyyy-MM-dd",
	/// "day":{"icon":1,"description":"...","temperatureMin":1.0,"temperatureMax":5.0},"night":{...}}]};
	/// null when the answer is not one.
	/// </summary>
	private static WeatherForecastDto? ParseForecast(string json)
	{
		try
		{
			using var document = JsonDocument.Parse(json);
			var root = document.RootElement;
			if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty("forecast", out var forecast) || forecast.ValueKind != JsonValueKind.Array)
				return null;

			var temperature = root.TryGetProperty("units", out var units) && units.ValueKind == JsonValueKind.Object
				&& units.TryGetProperty("temperature", out var unit) && unit.ValueKind == JsonValueKind.String
				? unit.GetString()
				: null;
			if (temperature != "C" && temperature != "F")
				return null;

			var days = new List<WeatherForecastDayRecord>();
			foreach (var day in forecast.EnumerateArray())
			{
				if (!day.TryGetProperty("date", out var dateValue)
					|| !DateTime.TryParseExact(dateValue.GetString(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
					|| !day.TryGetProperty("day", out var dayPart)
					|| !day.TryGetProperty("night", out var nightPart))
					continue;
				days.Add(new WeatherForecastDayRecord(DateOnly.FromDateTime(date), ParsePart(dayPart), ParsePart(nightPart)));
			}

			return new WeatherForecastDto(days, new WeatherUnits(temperature!));
		}
		catch (JsonException)
		{
			return null;
		}
		catch (InvalidOperationException)
		{
			// A value of another kind than expected.
			return null;
		}
	}

	private static WeatherForecastPartRecord ParsePart(JsonElement part)
	{
		return new WeatherForecastPartRecord(
			part.TryGetProperty("icon", out var icon) ? icon.GetInt32() : 0,
			part.TryGetProperty("description", out var description) ? description.GetString() ?? string.Empty : string.Empty,
			part.TryGetProperty("temperatureMin", out var min) ? min.GetDouble() : 0,
			part.TryGetProperty("temperatureMax", out var max) ? max.GetDouble() : 0);
	}

	public WeatherIcon GetWeatherIconForCode(int code)
	{
		switch (code)
		{
			case 1: // sunny
			case 2: // mostly sunny
			case 30: // hot
				return WeatherIcon.Sun;
			case 3: // partly sunny
			case 4: // intermittent clouds
			case 5: // hazy sunshine
				return WeatherIcon.SunClouds;
			case 6: // mostly cloudy
			case 32: // windy
				return WeatherIcon.Clouds;
			case 7: // cloudy
			case 8: // dreary
				return WeatherIcon.CloudsMore;
			case 11: // fog
				return WeatherIcon.Fog;
			case 12: // showers
			case 13: // mostly cloudy with showers
			case 14: // partly sunny with showers
			case 18: // rain
			case 39: // partly cloudy with showers (night)
			case 40: // mostly cloudy with showers (night)
				return WeatherIcon.Rain;
			case 15: // thunderstorms
			case 16: // mostly cloudy with thunderstorms
			case 17: // partly sunny with thunderstorms
			case 41: // partly cloudy with thunderstorms (night)
			case 42: // mostly cloudy with thunderstorms (night)
				return WeatherIcon.Storm;
			case 19: case 20: case 21: case 22: case 23: // flurries, snow
			case 24: case 25: case 26: case 29: // ice, sleet, freezing rain, rain and snow
			case 31: // cold
			case 43: case 44: // flurries, snow (night)
				return WeatherIcon.Snow;
			case 33: // clear (night)
			case 34: // mostly clear (night)
				return WeatherIcon.Moon;
			case 35: // partly cloudy (night)
			case 36: // intermittent clouds (night)
			case 38: // mostly cloudy (night)
				return WeatherIcon.MoonClouds;
			case 37: // hazy moonlight
				return WeatherIcon.MoonFog;
			default:
				return WeatherIcon.Unknown;
		}
	}
}
