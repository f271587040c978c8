/// <summary>
/// The rainy weather (WeatherMode.Rainy) of a race or practice track, for which the garage lists
/// the rain track types.
/// </summary>
public enum RaceSky
{
	Night = 2,
}
