using UnityEngine;
using System.Collections;
using tellalix.protocol;

/// <summary>
/// One race row of the mission stage screen: its track, laps, weather, hurdles and clear goal, and
/// whether the race is locked, open or cleared. A tap on an open or cleared row starts its race.
/// </summary>
public class MissionStageItemManager : MonoBehaviour {

	/// <summary>
	/// The NEED_ANIMATION states show the row as it was before the race just played (cleared:
	/// still open; turn on: still locked) until the stage screen plays the change.
	/// </summary>
	public enum ItemState { DISABLE, NEED_ANIMATION_CLEARED, CLEARED, NEED_ANIMATION_TURN_ON, TURN_ON }

	/// <summary>
	/// Raised once the row is filled and its track picture has loaded.
	/// </summary>
	public delegate void OnItemReady();
	public event OnItemReady onItemReady;

	public UILabel m_lbRaceNo;
	public UILabel m_lbTrackName;
	public UILabel m_lbLapCnt;
	public UILabel m_lbMissionSubject;
	public UITexture m_txTrackThumb;
	public GameObject m_goRain;
	public GameObject m_goHurdle;
	public GameObject m_goDisable;
	public GameObject m_goCleared;

	public int raceNo;

	/// <summary>
	/// A race of a stage, with its goal from the stage's race conditions.
	/// </summary>
	public IEnumerator SetMissionRaceInfo(short no, game_stage_race_info raceInfo, player_stage_current_info currentInfo, ItemState state) {
		game_race_condition_table_info condition = null;
		StageManager.instance.raceConTable.GetRaceConditionTable(no, out condition);

		yield return StartCoroutine(SetRaceItem(no,
			raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_TRACK_NO_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_WEATHER_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_LAP_ATTR_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_STAGE_RACE_INFO_RACE_MODE_EQUAL_INDEX),
			condition, state));
	}

	/// <summary>
	/// A race of the selected special mission (read from StageManager's mission table by its
	/// number), with its goal from that mission's race conditions.
	/// </summary>
	public IEnumerator SetMissionRaceInfo(short no, Song song, player_mission_progress_race_info progressInfo, ItemState state) {
		game_race_condition_table_info condition = null;
		StageManager.instance.specialMissionRaceConTable.GetRaceConditionTable(no, out condition);

		game_mission_race_info raceInfo = StageManager.instance.selectedSpecialMissionInfo.GetRaceTableInfo().GetMissionRaceTable()[no];
		yield return StartCoroutine(SetRaceItem(no,
			raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_TRACK_NO_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_REVERSE_FLAG_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_WEATHER_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_OBSTACLES_ATTR_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_LAP_ATTR_EQUAL_INDEX),
			raceInfo.GetPropTable(Car.GAME_MISSION_RACE_INFO_RACE_MODE_EQUAL_INDEX),
			condition, state));
	}

	IEnumerator SetRaceItem(short no, int trackNo, int direction, int weather, int hurdle, int lap, int mode, game_race_condition_table_info condition, ItemState state) {
		raceNo = no;

		m_lbRaceNo.text = no.ToString();
		m_lbTrackName.text = GarageDataManager.GetTrackName(trackNo, direction, weather, hurdle);
		m_lbLapCnt.text = lap.ToString();

		// The first condition is the goal the race itself shows (the rank to reach, or the time in
		// the time modes); a race without conditions shows 0.
		int goal = 0;
		if (condition != null) {
			condition.GetConditionTable((short)1, out goal);
		}
		m_lbMissionSubject.text = StageManager.GetMissionModeSubject(mode, goal, lap);

		m_goRain.SetActive(weather == (int)WeatherType.RAIN);
		m_goHurdle.SetActive(hurdle > 0);

		ShowState(state);

		// The row reports ready only after its picture has loaded, so the stage screen counts
		// finished rows.
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail", "league_stage_" + trackNo.ToString() + "_s", (Texture2D texture) => {
			m_txTrackThumb.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txTrackThumb.mainTexture = texture;
			m_txTrackThumb.gameObject.SetActive(true);
		}));

		if (onItemReady != null) {
			onItemReady();
		}
	}

	/// <summary>
	/// Locked rows take no taps; open and cleared rows send OnStartButtonClicked with this row to the
	/// stage screen they belong to.
	/// </summary>
	void ShowState(ItemState state) {
		bool locked = (state == ItemState.DISABLE || state == ItemState.NEED_ANIMATION_TURN_ON);

		m_goDisable.SetActive(locked);
		m_goCleared.SetActive(state == ItemState.CLEARED);

		UIButtonMessage btnMsg = NGUITools.AddMissingComponent<UIButtonMessage>(gameObject);
		btnMsg.target = NGUITools.FindInParents<UIMissionStage>(gameObject).gameObject;
		btnMsg.functionName = "OnStartButtonClicked";
		btnMsg.enabled = !locked;
	}

	/// <summary>
	/// The race just played is stamped cleared.
	/// </summary>
	public void StartRaceCompleteAnimation() {
		ShowState(ItemState.CLEARED);

		TweenScale stamp = NGUITools.AddMissingComponent<TweenScale>(m_goCleared);
		stamp.from = new Vector3(2f, 2f, 1f);
		stamp.to = Vector3.one;
		stamp.duration = 0.3f;
		stamp.ResetToBeginning();
		stamp.PlayForward();
	}

	/// <summary>
	/// The next race's lock fades away; the row takes taps once it has gone.
	/// </summary>
	public void StartTurnOnRaceAnimation() {
		TweenAlpha fade = NGUITools.AddMissingComponent<TweenAlpha>(m_goDisable);
		fade.from = 1f;
		fade.to = 0f;
		fade.duration = 0.3f;
		EventDelegate.Add(fade.onFinished, OnTurnOnFinished, true);
		fade.ResetToBeginning();
		fade.PlayForward();
	}

	void OnTurnOnFinished() {
		ShowState(ItemState.TURN_ON);
	}
}
