/// <summary>
/// Weather of a league track as UILeague reads it; the same numbers as WeatherMode (1 day, 2
/// rain).
/// </summary>
public enum WeatherType
{
	DAY = 1,
	RAIN = 2,
}
