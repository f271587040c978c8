/*
 * Fills one cell of the practice track grid. SetItem copies the track number, AI lap count,
 * weather and obstacle from a pool record and loads the small thumbnail and the track name. It
 * then either locks the cell behind a disable overlay or enables it and hooks its button to
 * UIPracticeMain.OnClickMapListItem, which reads these public fields back. OnChangeToggle recolors
 * the name to show whether the cell is selected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class PracticeMapListItemManager : MonoBehaviour {

	/// <summary>
	/// These values are read by UIPracticeMain when the cell is clicked, so they must be set by
	/// SetItem before the button is wired.
	/// </summary>
	public int trackNo;
	public int lapCnt;
	public int weather;
	public int road;
	public int obstacle;

	public UITexture m_txTrackThumb;
	public UILabel m_lbTrackName;
	public UIToggle m_toggle;
	public UIButton m_button;
	public UISprite m_spDisable;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public IEnumerator SetItem(game_track_pool_info trackInfo,int roadType)
	{
		trackNo = trackInfo.GetPropTable((short)game_track_info_key.GTI_no_key);

		lapCnt = trackInfo.GetPropTable((short)game_track_pool_info_key.GTP_ai_lap_key);

		weather = trackInfo.GetPropTable((short)game_track_info_key.GTI_weather_key);

		// The road type comes from the caller's tab, not from the record.
		road = roadType;

		obstacle = trackInfo.GetPropTable((short)game_track_pool_info_key.GTP_obstacle_key);

		// The asset name gets a "_s" suffix, e.g. track 5 loads league_stage_5_s. The name label
		// is only filled inside the callback, so it stays blank until the texture arrives.
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail","league_stage_" + trackNo.ToString() + "_s",
		                                                                    (Texture2D texture) =>
		                                                                    {
																				m_txTrackThumb.material = new Material(Shader.Find("Unlit/Transparent Colored"));
																				m_txTrackThumb.mainTexture = texture;
																				// The name is always built with direction 1 and
																				// obstacle 0, whatever this record holds.
																				m_lbTrackName.text = GarageDataManager.GetTrackName(trackNo,1,weather,0);
		}));
		
		// A flagged track gets no click delegate at all, not just a disabled button.
		if(RankData.instance.GetMissionIsNewTrackTable(trackNo))
		{
			m_button.enabled = false;
			m_toggle.enabled = false;
			m_spDisable.gameObject.SetActive(true);
		}
		else
		{
			m_button.enabled = true;
			m_toggle.enabled = true;
			m_spDisable.gameObject.SetActive(false);

			// UIPracticeMain must sit exactly four parents up; otherwise GetComponent returns null
			// and binding main.OnClickMapListItem throws.
			UIPracticeMain main = transform.parent.parent.parent.parent.GetComponent<UIPracticeMain>();
			EventDelegate.Add(m_button.onClick, main.OnClickMapListItem);
		}
	}
	
	public void OnChangeToggle()
	{
		if(m_toggle.value)
		{
			m_lbTrackName.color = Color.red;
		}
		else
		{
			m_lbTrackName.color = Color.white;
		}
	}
}
