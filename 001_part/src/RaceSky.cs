/// <summary>
/// The weather value (TrackProp.WEATHER) of a race whose track types are the night ones; 0 is the
/// sunny sky, as WeatherMode numbers it.
/// </summary>
public enum RaceSky
{
	Night = 1,
}
