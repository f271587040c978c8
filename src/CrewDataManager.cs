using System.Collections.Generic;
using UnityEngine;
using tellalix.protocol;

/// <summary>
/// The crew as the screens and the race read it. The tables are DataManager's: the game's crew
/// table from the boot's constant table, the player's crews and crew set from the player's data.
/// The crew set names one crew per place (driver, mechanic, engineer, manager); the manager's
/// level is the team skill level.
/// </summary>
public class CrewDataManager
{
	private static CrewDataManager m_instance = null;

	// The crew places in the order of the crew set's slots 1-4; slot i opens at the player level
	// DataManager.gameCrewOpenLvTable[i].
	private static readonly string[] crewPlaceNames = { "CREW_DRIVER", "CREW_MECHANIC", "CREW_ENGINEER", "CREW_MANAGER" };
	private static readonly Color[] gradeColors = { ColorManager.color_1, ColorManager.color_2, ColorManager.color_3, ColorManager.color_4, ColorManager.color_5, ColorManager.color_6, ColorManager.color_7 };

	private short myManagerNo;

	public static CrewDataManager instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = new CrewDataManager();
			}
			return m_instance;
		}
	}

	public Dictionary<short, game_crew_info> gameCrewInfo { get { return DataManager.instance.gameCrewInfo; } }
	public Dictionary<short, player_crew_info> playerCrewInfo { get { return DataManager.instance.playerCrewInfo; } }
	public player_crew_set_info playerCrewSetInfo { get { return DataManager.instance.playerCrewSetInfo; } }

	/// <summary>
	/// The name of the last crew place open at this player level, e.g. the mechanic's at a level
	/// that reaches slot 2's open level but not slot 3's.
	/// </summary>
	public string EnabledCrewMember(int playerLv)
	{
		int[] openLv = DataManager.instance.gameCrewOpenLvTable;
		int place = 0;
		for (int i = 0; i < openLv.Length && i < crewPlaceNames.Length; i++)
		{
			if (playerLv >= openLv[i])
			{
				place = i;
			}
		}
		return Localization.Localize(crewPlaceNames[place]);
	}

	/// <summary>
	/// The crew's icon in the CrewIcon bundle.
	/// </summary>
	public string GetCrewTextureNameString(int crewNo)
	{
		return "crew_icon_" + crewNo;
	}

	/// <summary>
	/// The level of the crew set's manager, 0 without one.
	/// </summary>
	public int GetCurrentTeamSkillLv()
	{
		player_crew_info manager;
		if (playerCrewInfo.TryGetValue(myManagerNo, out manager))
		{
			return manager.GetPropTable((short)player_crew_info.PropType.CREW_LEVEL);
		}
		return 0;
	}

	/// <summary>
	/// The bundle of a crew kind's pictures: "Driver" or "Mechanic".
	/// </summary>
	public string GetShortKindName(int kind)
	{
		return (crew_kind)kind == crew_kind.MECHANIC ? "Mechanic" : "Driver";
	}

	/// <summary>
	/// Grades 1-7 take the game's seven shared colours in order; any other grade is white.
	/// </summary>
	public void SetCrewFrameColor(UITexture frame, int grade)
	{
		frame.color = (grade >= 1 && grade <= gradeColors.Length) ? gradeColors[grade - 1] : Color.white;
	}

	/// <summary>
	/// Takes the manager from the crew set just stored.
	/// </summary>
	public void setMyCrewNo()
	{
		myManagerNo = (short)playerCrewSetInfo.GetPropTable((short)PLAYER_CREW_SET_PROP.PLAYER_CREW_SET_PROP_CREW_MASTER_NO);
	}

	/// <summary>
	/// A crew number is valid when the game's crew table names it (0 never is).
	/// </summary>
	public bool isValidCrewNo(short crewNo)
	{
		return crewNo > 0 && gameCrewInfo.ContainsKey(crewNo);
	}
}
