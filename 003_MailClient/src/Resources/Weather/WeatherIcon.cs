/*
 * Names eleven weather conditions and Unknown, numbered 0 to 11.
 */
namespace MailClient.Resources.Weather;

public enum WeatherIcon
{
	Clouds,
	CloudsMore,
	Fog,
	Moon,
	MoonClouds,
	MoonFog,
	Rain,
	Snow,
	Storm,
	Sun,
	SunClouds,
	Unknown,
}
