/*
 * Shows a popup with a car's details. OpenCarDetailInfoPopup records the mode and car number,
 * blocks further clicks and starts LoadAtlas. If the popup is hidden, Init sets up the tabs for
 * the mode and ShowPopup fills the labels, sliders and traction icons from the car's level tables.
 * The popup only appears in the icon-load callback, which also enables clicks again and starts
 * SetToggleButtonState. The level stat table stays in m_levelStatTableDic so the max-level and
 * my-car tabs can refill the stats through ChangeCarLv. Close and OK play a short pressed effect,
 * then hide the popup and clear the icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class UICarInfoPopupManager : MonoBehaviour
{
	public GameObject goCarInfo;
	public UITexture textureCarIcon;
	public UILabel labelCarLv;
	public UISprite[] spriteGrade;
	
	public UILabel labelCarAttrib;
	public UISprite spriteCarAttribLeft;
	public UISprite spriteCarAttribRight;
	
	public UILabel labelCarName;
	public UILabel[] labelCarSpec;
	public UILabel labelAccelerateType;

	public UISlider sliderAccelerate;
	public UISlider sliderCornering;
	public UISlider[] sliderCarInfo;

	public GameObject m_goCloseBtnPressed;
	public GameObject m_goOkBtnPressed;

	public GameObject m_lbMaxLvCatalog;

	public GameObject m_goTabButtons;
	public GameObject m_goMaxLv;
	public GameObject m_goMyCar;

	private infoType m_currentType;

	private short m_carNo;

	private Dictionary<short, game_car_level_stat_info> m_levelStatTableDic; 

	private GarageDataManager garageDataManager;

	/// <summary>
	/// Cleared while a popup is opening or closing and set again when the icon arrives or the popup
	/// is hidden; OnBackKey and OpenCarDetailInfoPopup do nothing while it is false.
	/// </summary>
	private bool clickEnable = true;

	public enum infoType
	{
		DEFAULT = 0,
		COLLECTION,
		CATALOG,
	}

	void Start()
	{
	}
	
	void Update()
	{
	}
	
	public bool IsActivated () {
		if(!goCarInfo.activeInHierarchy)
		{
			return false;
		}
		return true;
	}
	
	public void OnBackKey ()
	{
		if(!goCarInfo.activeInHierarchy)
		{
			return;
		}
		
		if (!clickEnable){
			return;
		}
		clickEnable = false;
		CloseButtonAction ();
	}
	
	IEnumerator LoadAtlas (short carNo, short carLv)
	{
		// When the popup is already visible, the coroutine ends without setting it up again.
		if(goCarInfo.activeSelf)
		{
			yield break;
		}

		Init (carNo, carLv);

		ShowPopup (carNo, carLv);
		yield return null;
	}

	private void Init(short carNo, short carLv)
	{
		if(garageDataManager == null)
		{
			garageDataManager = GarageDataManager.instance;
		}

		for (int i = 0; i < spriteGrade.Length; i++)
		{
			spriteGrade[i].gameObject.SetActive(false);
		}

		switch (m_currentType)
		{
			case infoType.DEFAULT:
			{
				m_goTabButtons.SetActive(false);
				m_lbMaxLvCatalog.gameObject.SetActive(false);
			};	break;
			case infoType.COLLECTION:
			{
				m_goTabButtons.SetActive(true);
				m_lbMaxLvCatalog.gameObject.SetActive(false);
				// In collection mode the my-car tab accepts clicks only if the player owns this
				// car.
				if(garageDataManager.IsExistCar(carNo))
				{
					m_goMyCar.GetComponent<BoxCollider>().enabled = true;
				}
				else
				{
					m_goMyCar.GetComponent<BoxCollider>().enabled = false;
				}
			};	break;
			case infoType.CATALOG:
			{
				m_goTabButtons.SetActive(false);
				m_lbMaxLvCatalog.gameObject.SetActive(true);
			};	break;
			default:
			{
				m_goTabButtons.SetActive(false);
				m_lbMaxLvCatalog.gameObject.SetActive(false);
			};	break;
		}
	}

	public void OpenCarDetailInfoPopup (short carNo, short carLv, infoType type = infoType.DEFAULT)
	{
		if(!clickEnable)
		{
			return;
		}
		clickEnable = false;

		m_currentType = type;
		m_carNo = carNo;

		StartCoroutine(LoadAtlas(carNo, carLv));
	}

	private void ShowPopup (short carNo, short carLv)
	{
		// The grade comes from the thousands digit: car 3012 gives grade 3, which shows
		// spriteGrade[2].
		int grade = carNo / 1000;
		spriteGrade[grade - 1].gameObject.SetActive(true);
		
		game_car_info gameCarInfo = garageDataManager.GetGameCarInfo (carNo);

		int maxCarLv = 0;
		Dictionary<short, game_car_level_limit_info> tableDic = gameCarInfo.GetLevelLimitTableInfo().GetLevelLimitTable();
		game_car_level_limit_info getLimitTmp = null;
		// Each limit entry overwrites maxCarLv, so the value of prop 371 from the entry enumerated
		// last is used.
		foreach(KeyValuePair<short, game_car_level_limit_info> limitPair in tableDic)
		{
			getLimitTmp = limitPair.Value;
			maxCarLv = getLimitTmp.GetPropTable((short)371);
		}

		// A level of 0 means the car is shown at its maximum level.
		if(carLv == 0)
		{
			carLv = (short)maxCarLv;
		}
		labelCarLv.text = carLv.ToString();



		Dictionary<short, game_car_level_stat_info> tableDic2 = gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
		m_levelStatTableDic = tableDic2;
		// The dictionary indexer throws KeyNotFoundException if the stat table has no row for this
		// level.
		game_car_level_stat_info getTmp = tableDic2[carLv];

		if(getLimitTmp != null)
		{
			labelCarSpec[0].text = string.Format("{0:n0}", maxCarLv);
		}
		else
		{
			labelCarSpec[0].text = string.Empty;
		}
		float speedFactor = 1f;
		if(GameSettings.instance.MPH)
		{
			// With the MPH setting the speed is multiplied by 0.62137, the kilometres-to-miles
			// factor.
			speedFactor = 0.62137f;
		}
		// The displayed speed is prop 449 divided by 12: 3500 gives 291, or 181 in MPH.
		labelCarSpec[1].text = string.Format("{0:n0}",
		                                     (int)(getTmp.GetPropTable((short)449) * speedFactor / 12));
		labelCarSpec[2].text = string.Format("{0:n0}", getTmp.GetPropTable((short)450));
		
		sliderCarInfo[0].value = (float)carLv / (float)maxCarLv;
		// The slider is independent of MPH: 3500 / 12 / 291.66666 is about 1.0.
		sliderCarInfo[1].value = getTmp.GetPropTable((short)449) / 12f / 291.66666f;
		sliderCarInfo[2].value = (float)((float)getTmp.GetPropTable((short)450) / 100.0);
		
		// Cornering is the integer average of props 441 to 443 minus 100, and the slider spans
		// 120: 160, 170 and 180 average to 170, giving a label of 70 and a slider of about 0.58.
		int cornering = (getTmp.GetPropTable((short)441) +
		                 getTmp.GetPropTable((short)442) + 
		                 getTmp.GetPropTable((short)443)) / 3;
		
		labelCarSpec[3].text = string.Format("{0:n0}", (cornering-100));
		sliderCornering.value = (float)((cornering-100)/120.0);
		
		// Acceleration is treated the same way with a span of 150: 200, 220 and 240 average to
		// 220, giving 120 and a slider of 0.8.
		int accel = (getTmp.GetPropTable((short)444) +
		             getTmp.GetPropTable((short)445) +
		             getTmp.GetPropTable((short)446)) / 3;
		
		labelCarSpec[4].text = string.Format("{0:n0}", (accel-100));
		sliderAccelerate.value = (float)((accel-100)/150.0);

		SetAccelType(getTmp);
		
		labelCarName.text = GarageDataManager.GetCardName (carNo);
		
		labelCarAttrib.text = string.Empty;
		// Traction flags are collected in the order on-road, on-road rain, off-road, off-road
		// rain; with no flags the label stays empty and the sprites keep their visibility.
		List<int> tmpList = new List<int>();
		if(gameCarInfo.GetPropTable((short)472) == 1)
			tmpList.Add(0);
		if(gameCarInfo.GetPropTable((short)474) == 1)
			tmpList.Add(1);
		if(gameCarInfo.GetPropTable((short)473) == 1)
			tmpList.Add(2);
		if(gameCarInfo.GetPropTable((short)475) == 1)
			tmpList.Add(3);
		
		for (int i = 0; i < tmpList.Count; i++)
		{
			if(i == 0)
			{
				spriteCarAttribRight.gameObject.SetActive(true);
				spriteCarAttribLeft.gameObject.SetActive(true);
				
				switch(tmpList[i])
				{
				case 0:
					{
						spriteCarAttribLeft.spriteName = "comm_trac_m_info3";
						labelCarAttrib.text = Localization.Localize("ONROAD");
					}	break;
				case 1:
					{
						spriteCarAttribLeft.spriteName = "comm_trac_m_info1";
						labelCarAttrib.text = Localization.Localize("ONROAD_RAIN");
					}	break;
				case 2:
					{
						spriteCarAttribLeft.spriteName = "comm_trac_m_info2";
						labelCarAttrib.text = Localization.Localize("OFFROAD");
					}	break;
				case 3:
					{
						spriteCarAttribLeft.spriteName = "comm_trac_m_info0";
						labelCarAttrib.text = Localization.Localize("OFFROAD_RAIN");
					}	break;
				}
				
				spriteCarAttribRight.spriteName = "comm_trac_m_info6";
			}
			else
			{
				spriteCarAttribRight.gameObject.SetActive(true);
				spriteCarAttribLeft.gameObject.SetActive(true);
				
				// Any second or later flag replaces the first one's text with a combined
				// on/off-road label, the rain version if that flag is a rain one; the last flag
				// wins, so flags 0 and 2 end as ON_OFF_ROAD.
				if(tmpList[i] == 1 || tmpList[i] == 3)
				{
					labelCarAttrib.text = Localization.Localize("ON_OFF_ROAD_RAIN");
					spriteCarAttribLeft.spriteName = "comm_trac_m_info1";
					spriteCarAttribRight.spriteName = "comm_trac_m_info0";
				}
				else
				{
					labelCarAttrib.text = Localization.Localize("ON_OFF_ROAD");
					spriteCarAttribLeft.spriteName = "comm_trac_m_info3";
					spriteCarAttribRight.spriteName = "comm_trac_m_info2";
				}
			}
		}
		

		
		// icon image
		StartCoroutine (AssetBundleManager.instance.LoadTexture("CarIcon", carNo.ToString(), delegate(Texture2D texture)
	    {
			if(textureCarIcon != null)
			{
				textureCarIcon.material = new Material(Shader.Find("Unlit/Transparent Colored"));
				textureCarIcon.mainTexture = texture;
			}
			
			goCarInfo.SetActive(true);
			// Clicks come back only here, once the icon has loaded and the popup is visible.
			StartCoroutine("SetToggleButtonState");
			
			clickEnable = true;
			return;
		}));
		
		
	}

	IEnumerator SetToggleButtonState()
	{
		// The 0.1 s wait lets the newly shown popup settle before the tab toggles are set.
		yield return new WaitForSeconds(0.1f);
		if(m_currentType == infoType.COLLECTION)
		{
			if(garageDataManager.IsExistCar(m_carNo))
			{
				m_goMyCar.GetComponent<UIToggle>().value = true;
				m_goMyCar.GetComponent<BoxCollider>().enabled = true;
			}
			else
			{
				// A car the player does not own opens on the max-level tab, and the my-car tab is
				// locked.
				m_goMaxLv.GetComponent<UIToggle>().value = true;
				m_goMyCar.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	public void OnToggleButtonChange()
	{
		if(!UIToggle.current.value)
		{
			UIToggle.current.gameObject.transform.Find("Label").GetComponent<UILabel>().color = new Color(0.5f, 0.5f, 0.5f);
		}
		else
		{
			UIToggle.current.gameObject.transform.Find("Label").GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		}
	}

	private void SetAccelType (game_car_level_stat_info info)
	{
		List<int> list = new List<int>();
		int iY01_1GearAccel = info.GetPropTable((short)444);
		int iY01_2GearAccel = info.GetPropTable((short)445);
		int iY01_3GearAccel = info.GetPropTable((short)446);

		list.Add(iY01_1GearAccel);
		list.Add(iY01_2GearAccel);
		list.Add(iY01_3GearAccel);

		list.Sort();
		// After sorting, list[2] is the highest gear acceleration; ties go first to 2nd gear, then
		// to 1st, so 200, 220, 220 gives ACCELTYPE_INFO2.
		int iMaxValue = list[2];
		string name = string.Empty;
		if (iMaxValue == iY01_2GearAccel)
		{
			name = "ACCELTYPE_INFO2";
		}
		else if (iMaxValue == iY01_1GearAccel)
		{
			name = "ACCELTYPE_INFO1";
		}
		else
		{
			name = "ACCELTYPE_INFO3";
		}
		labelAccelerateType.text = Localization.Localize(name);
	}

	/// <summary>
	/// Refreshes only the level-dependent stats; the level slider and the max-level label keep
	/// their values from ShowPopup.
	/// </summary>
	private void ChangeCarLv (short carLv)
	{
		game_car_level_stat_info getTmp = m_levelStatTableDic[carLv];
		labelCarLv.text = carLv.ToString();
		float speedFactor = 1f;
		if(GameSettings.instance.MPH)
		{
			speedFactor = 0.62137f;
		}
		labelCarSpec[1].text = string.Format("{0:n0}",
		                                     (int)(getTmp.GetPropTable((short)449) * speedFactor / 12));
		labelCarSpec[2].text = string.Format("{0:n0}", getTmp.GetPropTable((short)450));
		
		sliderCarInfo[1].value = getTmp.GetPropTable((short)449) / 12f / 291.66666f;
		sliderCarInfo[2].value = (float)((float)getTmp.GetPropTable((short)450) / 100.0);
		
		int cornering = (getTmp.GetPropTable((short)441) +
		                 getTmp.GetPropTable((short)442) + 
		                 getTmp.GetPropTable((short)443)) / 3;
		
		labelCarSpec[3].text = string.Format("{0:n0}", (cornering-100));
		sliderCornering.value = (float)((cornering-100)/120.0);
		
		int accel = (getTmp.GetPropTable((short)444) +
		             getTmp.GetPropTable((short)445) +
		             getTmp.GetPropTable((short)446)) / 3;
		
		labelCarSpec[4].text = string.Format("{0:n0}", (accel-100));
		sliderAccelerate.value = (float)((accel-100)/150.0);
	}


	public void OnClickOKButton ()
	{
		StartCoroutine(OkButtonEffect ());
	}

	IEnumerator OkButtonEffect ()
	{
		m_goOkBtnPressed.SetActive(true);
		// The pressed sprite shows for 0.3 s, then there is a further 0.3 s before the popup
		// hides.
		yield return new WaitForSeconds (0.3f);
		m_goOkBtnPressed.SetActive(false);
		yield return new WaitForSeconds (0.3f);
		textureCarIcon.mainTexture = null;
		goCarInfo.SetActive(false);
		clickEnable = true;
	}

	public void OnClickCloseButton ()
	{
		StartCoroutine(CloseButtonEffect ());
	}
	
	IEnumerator CloseButtonEffect ()
	{
		m_goCloseBtnPressed.SetActive(true);
		yield return new WaitForSeconds (0.3f);
		m_goCloseBtnPressed.SetActive(false);
		yield return new WaitForSeconds (0.3f);
		CloseButtonAction();
	}

	private void CloseButtonAction()
	{
		textureCarIcon.mainTexture = null;
		goCarInfo.SetActive(false);
		clickEnable = true;
	}


	public void OnMaxCarButton ()
	{
		// The maximum level is found the same way as in ShowPopup, from the last limit entry's
		// prop 371.
		game_car_info tmp = garageDataManager.GetGameCarInfo (m_carNo);
		short maxCarLv = 0;
		Dictionary<short, game_car_level_limit_info> tableDic = tmp.GetLevelLimitTableInfo().GetLevelLimitTable();
		game_car_level_limit_info getLimitTmp = null;
		foreach(KeyValuePair<short, game_car_level_limit_info> limitPair in tableDic)
		{
			getLimitTmp = limitPair.Value;
			maxCarLv = (short)getLimitTmp.GetPropTable((short)371);
		}

		ChangeCarLv(maxCarLv);
	}

	public void OnMyCarButton()
	{
		player_car_info info = garageDataManager.GetPlayerCarInfo(m_carNo);
		// Does nothing when the player has no record of this car.
		if (info == null)
		{
			return;
		}
		short myCarLv = (short)info.GetPropTable((short)324);
		ChangeCarLv(myCarLv);
	}
}
