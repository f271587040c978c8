/// <summary>
/// Weather of a league track as UILeague reads it; the same numbers as WeatherMode (0 day, 1
/// rain).
/// </summary>
public enum WeatherType
{
	DAY = 0,
	RAIN = 1,
}
