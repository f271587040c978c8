/*
 * Drives the practice track selection screen. Start loads the atlas texture, then Init opens the
 * panels, registers the back key and fills tab 0. Each tab's grid is built only the first time it
 * is shown, and its readyToShow ends in OnReady, which raises that tab and auto-selects the first
 * enabled cell. Clicking a cell copies its data into the private fields and refreshes the lap
 * count, time, attribute icons and large thumbnail. Go copies those fields into PracticeManager,
 * then either hands off to the Bluetooth screen or loads the dual garage. The enableClick flag
 * gates the back, tab, cell and Go handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class UIPracticeMain : MonoBehaviour
{
	// 타이틀
	public UILabel m_lbTitle;
	
	// 코스 정보
	public UILabel m_lbLap;
	public UILabel m_lbMapName;
	public UILabel m_lbRaceTime;
	public UIToggle m_tgRevers;
	
	// 레이스 버튼.
	public UILabel m_lbGobutton;
	
	// 코스 이미지.
	public UITexture m_txThumnail;
	
	public UISprite m_spTrackAttrib_Left;
	public UISprite m_spTrackAttrib_Right;
	
	/// <summary>
	/// OnTabClicked maps buttons ending in onroad, offroad, onrain and offrain to indices 0 to 3.
	/// PrePareMapList takes road and weather from each panel's own name, so the array order must
	/// match those buttons.
	/// </summary>
	public UIScrollView[] m_svMapList;

	public UIAtlas m_atPracticeAtlas;

	/// <summary>
	/// These fields hold the current selection. OnClickMapListItem fills them, and
	/// OnGoButtonClicked copies them into PracticeManager.
	/// </summary>
	int m_trackNo;
	int m_lapCnt;
	int m_weather;
	int m_road;
	int m_obstacle;
	int m_direction;
	int m_raceTime;
	
	/// <summary>
	/// Starts false, so input is ignored until the first tab's list is ready and OnReady sets it.
	/// </summary>
	bool enableClick;
	int selectedTab = 0;
	
	int readyCnt = 0;
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(LoadAtlas());
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	#region private method
	IEnumerator LoadAtlas()
	{
		// Init only runs after the atlas texture has been assigned.
		yield return StartCoroutine(LoadAtlasTexture(m_atPracticeAtlas,"PracticeAtlas"));
		
		yield return StartCoroutine(Init());
		
		yield return null;
	}
	
	IEnumerator LoadAtlasTexture(UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture",fileName,
		                                                                     (Texture2D texture) =>
		                                                                     {
			atlas.spriteMaterial.mainTexture = texture;
		}));
	}

	#endregion
	public void OnBack()
	{
		// In Bluetooth mode, back acts as Go. The flag is set true again first because
		// OnGoButtonClicked returns early when it is false.
		if(!enableClick) return;
		enableClick = false;

		if(PracticeManager.instance.isBlueToothGame)
		{
			enableClick = true;
			OnGoButtonClicked();
		}
		else
		{
			StartCoroutine(LoadUI("UIMain","Main"));
		}
	}
	
	IEnumerator Init()
	{
		int roadType = 0;
		int weatherType = 0;

		// 레이스 끝난 뒤 접속하는 경우.
		if(GameManager.isPlayPracticeRace)
		{
			// Cleared at once, so the dark loading progress is shown only on the first entry after
			// a race.
			GameManager.isPlayPracticeRace = false;

			LoadMenuManager.instance.ShowDarkLoadingProgress();
		}
		
		transform.Find("Panel_mid").gameObject.SetActive(true);	// 상단 라디오 버튼
		transform.Find("Panel_top").gameObject.SetActive(true); // 메인 트랙 선택 종료

		if(PracticeManager.instance.isBlueToothGame)
		{
			m_lbTitle.gameObject.GetComponent<UILocalize>().key = "TITLE_TRACK_SELECT";
			m_lbGobutton.gameObject.GetComponent<UILocalize>().key = "NEXT";
		}

		// Removed again in LoadUI or DestorySelf.
		BackKeyEventHandler.instance.onBackKeyEvent += OnBack;

		yield return StartCoroutine(PrePareMapList(0));

		// Runs only after tab 0 has finished filling.
		LoadMenuManager.instance.DestroyBeforeMenu(m_atPracticeAtlas.name);
	}
	
	IEnumerator PrePareMapList(int index)
	{
		int roadType = 0;
		int weatherType = 0;
		
		selectedTab = index;
		
		PracticeMapListScrollView sv = m_svMapList[index].transform.Find("Grid").GetComponent<PracticeMapListScrollView>();
		// No children means this tab was never built. A built grid is reused, and only its depth
		// is raised.
		if(sv.transform.childCount == 0)
		{
			// If no name suffix matches, road and weather stay 0 and ShowMapItems gets (0, 0).
			if(sv.transform.parent.name.EndsWith("onRoad"))
			{
				roadType = 1; // on
				weatherType = 1; // 맑음
			}
			else if(sv.transform.parent.name.EndsWith("offRoad"))
			{
				roadType = 2; // off
				weatherType = 1; // 맑음
			}
			else if(sv.transform.parent.name.EndsWith("onRain"))
			{
				roadType = 1; // on
				weatherType = 2; // 비
			}
			else if(sv.transform.parent.name.EndsWith("offRain"))
			{
				roadType = 2; // off
				weatherType = 2; // 비
			}
			
			// ShowMapItems clears its event after firing, so subscribing on each build does not
			// stack handlers.
			sv.readyToShow += OnReady;
			// The new panel is kept at the low depth while it fills; OnReady then raises it
			// through SetScrollViewDepth.
			m_svMapList[index].gameObject.GetComponent<UIPanel>().depth = -14;
			yield return StartCoroutine(sv.ShowMapItems(roadType,weatherType));
		}
		else
		{
			// No readyToShow will come for an existing list, so input and the screen block are
			// restored here directly.
			enableClick = true;
			
			RequestErrorHandler.instance.SetDisableScreen(false);
			
			SetScrollViewDepth(selectedTab);
		}
	}
	
	public void OnTabClicked()
	{
		if(!enableClick)
			return;
		enableClick = false;

		// The screen stays blocked until PrePareMapList reaches OnReady or its reuse branch.
		RequestErrorHandler.instance.SetDisableScreen(true);
		
		if(UIButton.current.name.EndsWith("onroad"))
		{
			StartCoroutine(PrePareMapList(0));
		}	
		else if(UIButton.current.name.EndsWith("offroad"))
		{
			StartCoroutine(PrePareMapList(1));
		}
		else if(UIButton.current.name.EndsWith("onrain"))
		{
			StartCoroutine(PrePareMapList(2));
		}
		else if(UIButton.current.name.EndsWith("offrain"))
		{
			StartCoroutine(PrePareMapList(3));
		}
		else
		{
		}
	}

	void SetScrollViewDepth(int index)
	{
		for(int i=0;i<m_svMapList.Length;i++)
		{
			// Only the chosen tab is on top; e.g. index 2 gives depths -14, -14, 14, -14.
			m_svMapList[i].gameObject.GetComponent<UIPanel>().depth = (i==index ? 14 : -14);
		}
	}

	void OnReady()
	{
		enableClick = true;
		SetScrollViewDepth(selectedTab);
		// Called outside a click, so with no UIButton.current it selects the first enabled cell of
		// the tab.
		OnClickMapListItem();
		RequestErrorHandler.instance.SetDisableScreen(false);
	}

	public void OnReversClicked()
	{
		// 2 means reversed and 1 means forward, the same rule OnClickMapListItem uses.
		m_direction = m_tgRevers.value ? 2 : 1;
		
		// The digits are joined without separators, e.g. track 12, weather 1, direction 2 give
		// "1212".
		string raceKey = m_trackNo.ToString() + m_weather.ToString() + m_direction.ToString();
		int raceCnt;
		int startX;
		int startY;
		RankData.instance.LoadRaceData(raceKey, out m_raceTime, out raceCnt, out startX, out startY);
		m_lbRaceTime.text = Common.Util.RaceTimeToString(m_raceTime);
	}
	
	public void OnClickMapListItem()
	{
		if(!enableClick)
			return;
		
		enableClick = false;
		
		// The auto-select path reopens input before sending OnClick, because the cell's button
		// calls back into this method, which checks enableClick again.
		if(UIButton.current == null)
		{
			enableClick = true;
			// The scroll view's first child is the grid; its children are rows and their children
			// are cells, scanned row by row.
			Transform colum = m_svMapList[selectedTab].transform.GetChild(0);
			
			for(int i=0;i<colum.childCount;i++)
			{
				for(int j=0;j<colum.GetChild(i).childCount;j++)
				{
					// SetItem disables the buttons of locked tracks, so this finds the first
					// selectable cell.
					if(colum.GetChild(i).GetChild(j).gameObject.GetComponent<UIButton>().enabled)
					{
						colum.GetChild(i).GetChild(j).gameObject.SendMessage("OnClick");
						return;
					}
				}
			}
			// With no enabled cell nothing is selected, and the fields keep their previous values.
			return;
		}
		
		PracticeMapListItemManager item = UIButton.current.GetComponent<PracticeMapListItemManager>();
		
		m_trackNo = item.trackNo;
		m_lapCnt = item.lapCnt;
		m_weather = item.weather;
		m_road = item.road;
		m_obstacle = item.obstacle;
		m_direction = m_tgRevers.value ? 2 : 1;
		
		string raceKey = m_trackNo.ToString() + m_weather.ToString() + m_direction.ToString();
		int raceCnt;
		int startX;
		int startY;
		RankData.instance.LoadRaceData(raceKey, out m_raceTime, out raceCnt, out startX, out startY);
		m_lbLap.text = string.Format(Localization.Localize("LAP"), m_lapCnt.ToString());
		SetCarAttrib(m_road,m_weather);
		m_lbRaceTime.text = Common.Util.RaceTimeToString(m_raceTime);
		
		// This loads the full-size thumbnail (no "_s" suffix). Input stays locked until the
		// callback below sets enableClick back.
		StartCoroutine(AssetBundleManager.instance.LoadTexture("TrackThumbnail","league_stage_" + m_trackNo.ToString(),
		                                                       (Texture2D texture) =>
		                                                       {
			m_txThumnail.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			m_txThumnail.mainTexture = texture;
			// Unlike the cell label, this name uses the selected direction and obstacle values.
			m_lbMapName.text = GarageDataManager.GetTrackName(m_trackNo,m_direction,m_weather,m_obstacle);
			enableClick =true;
		}));
	}
	
	public void OnGoButtonClicked()
	{
		if(!enableClick) return;
		enableClick = false;

		// 레이스로 넘어가기 전에 선택한 트랙 저장
		PracticeManager.instance.trackNo = m_trackNo;
		PracticeManager.instance.lapCnt = m_lapCnt;
		PracticeManager.instance.weather = m_weather;
		PracticeManager.instance.road = m_road;
		PracticeManager.instance.obstacle = m_obstacle;
		PracticeManager.instance.direction = m_direction;

		if(PracticeManager.instance.isBlueToothGame)
		{
			// 블루투스 연습경주 중, 트랙선택만 살려둬서 데이터는 저장하지만 다다음 버튼이 되므로 호스트 상태로 변경
			UIBlueToothMain btMain = transform.parent.Find("BlueTooth(Clone)").GetComponent<UIBlueToothMain>();
			btMain.SetHostState();

			// This screen is destroyed instead of loading another UI, and the Bluetooth host state
			// takes over.
			DestorySelf();
		}
		else
		{
			// 현재 레이스 앨범 수정. 연습경주지만 GameMode는 RaceMode를 사용함... UIDualGarage 에서 연습경주로 만들꺼니까~
			GameManager.raceMode = GameManager.RaceMode.RACE_PRACTICE;
			GameManager.isGarageMode = false;
			
			StartCoroutine(LoadUI("UIDualGarage","DualGarage"));
		}
	}
	
	void SetCarAttrib(int road, int weather)
	{
		short lane = -1;
		short curve = -1;
		
		// Road 1 and 2 set only the left icon by weather, and the right icon gets info6. Road 3
		// sets both icons by weather. Other road values leave the icons unchanged.
		if(road == 1)
		{
			if(weather == (int)WeatherMode.Sunny)
			{
				lane = (short)race_CarPropertyBackbone.CPK_MOD_ROAD_EASY;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info3";
			}
			else if(weather == (int)WeatherMode.Rainy)
			{
				lane = (short)race_CarPropertyBackbone.CPK_MOD_ROAD_EASY_ADD2;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info1";
			}
			else
			{
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info6";
			}
			m_spTrackAttrib_Right.spriteName = "comm_trac_m_info6";
			
			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
		else if(road == 2)
		{
			if(weather == (int)WeatherMode.Sunny)
			{
				lane = (short)race_CarPropertyBackbone.CPK_MOD_EXTREME_EASY;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info2";
			}
			else if(weather == (int)WeatherMode.Rainy)
			{
				lane = (short)race_CarPropertyBackbone.CPK_MOD_EXTREME_EASY_ADD2;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info0";
			}
			else
			{
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info6";
			}
			m_spTrackAttrib_Right.spriteName = "comm_trac_m_info6";
			
			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
		else if(road == 3)
		{
			if(weather == (int)WeatherMode.Sunny)
			{
				lane = (short)race_CarPropertyBackbone.CPK_MOD_ROAD_EASY;
				curve = (short)race_CarPropertyBackbone.CPK_MOD_EXTREME_EASY;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info3";
				m_spTrackAttrib_Right.spriteName = "comm_trac_m_info2";
			}
			else if(weather == (int)WeatherMode.Rainy)
			{
				lane = (short)race_CarPropertyBackbone.CPK_MOD_ROAD_EASY_ADD2;
				curve = (short)race_CarPropertyBackbone.CPK_MOD_EXTREME_EASY_ADD2;
				m_spTrackAttrib_Left.spriteName = "comm_trac_m_info1";
				m_spTrackAttrib_Right.spriteName = "comm_trac_m_info0";
			}
			else
			{
				// Road 3 with a weather that is neither sunny nor rainy clears both sprite names.
				m_spTrackAttrib_Left.spriteName = "";
				m_spTrackAttrib_Right.spriteName = "";
			}
			m_spTrackAttrib_Left.gameObject.SetActive(true);
			m_spTrackAttrib_Right.gameObject.SetActive(true);
		}
	}
	
	IEnumerator LoadUI(string bundleName, string assetName)
	{
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName,assetName,gameObject,m_atPracticeAtlas));
		
		// The back key handler is removed only after the load coroutine completes.
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBack;
	}

	void DestorySelf()
	{
		// Stopping coroutines first keeps a pending thumbnail callback from running against a
		// destroyed object.
		StopAllCoroutines();
		BackKeyEventHandler.instance.onBackKeyEvent -= OnBack;
		
		NGUITools.Destroy(gameObject);
	}
}
