namespace MailClient.Resources.Weather;

public enum WeatherImageResources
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
}
