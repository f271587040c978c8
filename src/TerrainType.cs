/// <summary>
/// The ground under a car's wheels, set on each TerrainTransmitter in the track and on the track's
/// base (BaseGameLogic.baseTerrainType).
/// </summary>
public enum TerrainType
{
	Asphalt,
	Electronic,
	Sand,
	Snow,
	Water,
}
