/// <summary>
/// The weather of a race as the server sends it and RaceData.weather holds it (0 sunny, 1 rainy).
/// </summary>
public enum WeatherMode
{
	Sunny = 0,
	Rainy = 1,
}
