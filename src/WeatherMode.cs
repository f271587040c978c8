/// <summary>
/// The weather of a race as the server sends it (key 182 of the race infos) and RaceData.weather
/// holds it: 1 sunny, 2 rainy, the numbers the cup list, practice and Bluetooth screens read.
/// </summary>
public enum WeatherMode
{
	Sunny = 1,
	Rainy = 2,
}
