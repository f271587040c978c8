/// <summary>
/// How a race is played (RaceData.raceMode). Not GameManager.RaceMode, which numbers the game modes
/// the server knows.
/// </summary>
public enum RaceMode
{
	/// <summary>
	/// Mission modes, numbered as the clear conditions of Mission (BaseGameLogic shows them as
	/// MISSION_CODE_1-5).
	/// </summary>
	Normal = 1,
	TimeExtend = 2,
	Elimination = 3,
	Boss = 4,
	Reverse = 5,

	League = 11,
	Cup,
	Practice,
	ClanRecord,
	ClanAttack,
	ClanDefence,
	ClanMission,
	BlueTooth,
	StatTest,

	/// <summary>
	/// Track types that GarageUIManager.EffectsAndRaceSetup lists for a race as ints: 0 on-road, 1 on-road rain,
	/// 2 off-road, 3 off-road rain, the order in which the garage matches them with a car's road
	/// flags. They are never a race's mode.
	/// </summary>
	Sunny = 0,
	Night = 1,
	Reverse_Sunny = 2,
	Reverse_Night = 3,
}
