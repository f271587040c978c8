/// <summary>
/// Keys of a player's car info that GarageUIManager.EffectsAndRaceSetup reads. The numbers are tellalix.prop's.
/// </summary>
public enum CarProp
{
	CAR_LEVEL = 324,
	CAR_EXP = 323,
	CAR_MAX_LEVEL = 325,
	CAR_GASOLINE = 724,
}
