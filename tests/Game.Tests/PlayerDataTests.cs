using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Party;
using tellalix.protocol;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("Engine")]
	public class PlayerDataTests
	{
		[Fact]
		public void AnActivityIsReportedOnceEvenAcrossARestart()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
			EngineHost.Reset();
			// Events saved by earlier runs would count as already reported.
			PartytrackData.DeleteAllFiles();
			List<string> sent = new List<string>();
			// Substring(21) drops the 21 characters of "Partytrack.sendEvent ".
			Application.RegisterLogCallback((text, stack, type) => { if (text.StartsWith("Partytrack.sendEvent ")) sent.Add(text.Substring(21)); });

			PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_GARAGE_ENTER);
			PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_GARAGE_ENTER);
			PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_CUP_ENTER);
			// A restart: the process starts without the data in memory.
			typeof(PartytrackData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_CUP_ENTER);
			Assert.Equal(new[] { "FIRST_GARAGE_ENTER", "FIRST_CUP_ENTER" }, sent);

			// A deleted account starts over.
			PartytrackData.DeleteAllFiles();
			PartytrackPlugIn.SendEvent(PartytrackData.Activity.FIRST_GARAGE_ENTER);
			// 3: the two events reported before, and FIRST_GARAGE_ENTER again.
			Assert.Equal(3, sent.Count);
		}

		static player_crew_info Crew(int level)
		{
			player_crew_info crew = new player_crew_info();
			crew.SetPropTable((short)player_crew_info.PropType.CREW_LEVEL, level);
			return crew;
		}

		// The crew set with a driver and the given manager, as the player info answer stores it.
		static int TeamSkillLvWithManager(short managerNo)
		{
			player_crew_set_info set = new player_crew_set_info();
			// Table 1 holds the driver 11101 and table 4 the manager.
			set.SetPropTable((short)p_tbl.crew_set_table_1, 11101);
			set.SetPropTable((short)p_tbl.crew_set_table_4, managerNo);
			DataManager.instance.ChangePlayerCrewSetInfo(set);
			return CrewDataManager.instance.GetCurrentTeamSkillLv();
		}

		[Fact]
		public void TheTeamSkillLevelIsTheManagersCrewLevel()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
			EngineHost.Reset();
			new GameObject("DataManager").AddComponent<DataManager>();
			player_crew_table_info crews = new player_crew_table_info();
			crews.SetCrewTable(11101, Crew(9));
			crews.SetCrewTable(14101, Crew(4));
			crews.SetCrewTable(14201, Crew(6));
			DataManager.instance.ChangePlayerCrewTable(crews);

			Assert.Equal(4, TeamSkillLvWithManager(14101));
			Assert.Equal(6, TeamSkillLvWithManager(14201));
			// Without a manager the level is 0; the driver's level 9 never counts.
			Assert.Equal(0, TeamSkillLvWithManager(0));
		}
	}
}
