using UnityEngine;
using System;
using System.Collections.Generic;

using tellalix.protocol;

public partial class GarageUIManager : MonoBehaviour
{
	public void ResetList()
	{
		List<short> carList = null;
		
		//	튜트리얼 레이스 종료 후 tuning tutorial start
		if( mGarageState == GarageState.STATE_GARAGE_RACE && GarageDataManager.isStartTuningTutorial)	// tutorial
		{
			// The tutorial path shows a single fixed car in a dummy list. It releases input and
			// the loading screen itself and returns early, because no list-completion callback is
			// subscribed.
			carList = new List<short>();
			mSelectCarNo = 1021;
			carList.Add( mSelectCarNo );
			
			garageScrollList.ShowRaceCarDummyScollList( carList, mTrackTypeList );
			ShowTuningTutorial();
			
			mIsEnableKey = true;
			SelectCar( mSelectCarNo, false );
			
			RequestErrorHandler.instance.SetDisableScreen( false );
			LoadMenuManager.instance.DestroyBeforeMenu( atlasGarageV2.name );
			return;
		}
		
		if( mIsRentMode && mGarageState == GarageState.STATE_GARAGE_RACE )
		{
			// A null or empty owner list ends rent mode with an empty list. The key is released
			// here because no scroll completion will follow.
			if( garageDataManager.rentCarUserList == null || garageDataManager.rentCarUserList.Count == 0 )
			{
				mSelectRentUserNo = 0;
				NGUITools.SetActive( objRentOwnerInfo, false );
				garageScrollList.RemoveScrollList();
				InitCarValue();
				mIsEnableKey = true;
				return;
			}
			
			//	소유자 리스트를 만들면서 첫번째로 매칭이 맞는 소유자를 선택, 비어있을 경우 첫번째 소유자를 선택.
			Dictionary<long, player_clan_rent_car_info> rentCarList = garageDataManager.GetRentCarDictionary( filterList, specList );
			// Filters can remove every owner even when the raw list is not empty. That case is
			// handled the same way as an empty list.
			if( rentCarList.Count == 0 )
			{
				mSelectRentUserNo = 0;
				NGUITools.SetActive( objRentOwnerInfo, false );
				garageScrollList.RemoveScrollList();
				InitCarValue();
				mIsEnableKey = true;
				return;
			}
			
			long firstUserNo = 0;
			mSelectRentUserNo = 0;
			// The first key in enumeration order is the fallback owner. The loop stops at the
			// first owner whose car matches the track types.
			foreach( KeyValuePair<long, player_clan_rent_car_info> rentInfo in rentCarList )
			{
				if( firstUserNo == 0 )
					firstUserNo = rentInfo.Key;
				
				if( garageDataManager.IsMatchingRentCar( rentInfo.Key, mTrackTypeList ) )
				{
					mIsNoMachingCar = false;
					mSelectRentUserNo = rentInfo.Key;
					break;
				}
			}
			
			//	매칭된 소유자가 없을 경우 첫번째 소유자 정보를 보여준다.
			if( mSelectRentUserNo == 0 )
			{
				mIsNoMachingCar = true;
				mSelectRentUserNo = firstUserNo;
			}
			
			// The handler removes itself in ScrollListComplete. So each ResetList that shows a
			// list adds it exactly once. If it were subscribed twice without a completion in
			// between, AttachCar would fire twice.
			garageScrollList.scrollListComplete += this.ScrollListComplete;
			garageScrollList.ShowRentCarScrollList( rentCarList, mTrackTypeList );
			return;
		}
		
		if( mGarageState == GarageState.STATE_GARAGE_RACE && GameManager.raceMode == GameManager.RaceMode.RACE_CHALLENGE )
		{
			
			carList 			= garageDataManager.GetChallengeAllCarList( filterList, specList, mChallengeLimitCarGrade );
		}
		else
		{
			// filter acquire
			carList 			= garageDataManager.GetEnableCarList( filterList, specList );
		}

		// With no cars, 0 marks "nothing selected". AttachCar then clears the values and does not
		// select a car.
		if( carList.Count == 0 )
		{
			mSelectCarNo = 0;
		}
		else
		{
			//	target garage 와 con_v2 garage 의 첫번째 차량 갱신 작업!!!!
			if( mSelectCarNo <= 0 )
				mSelectCarNo = carList[0];
		}
		
		// show list
		if( mGarageState == GarageState.STATE_GARAGE_MAIN )
		{
			garageScrollList.scrollListComplete += this.ScrollListComplete;
			garageScrollList.ShowCarScrollList( carList );
		}
		else if( mGarageState == GarageState.STATE_GARAGE_RACE )
		{
			garageScrollList.scrollListComplete += this.ScrollListComplete;
			
			if( carList.Count != 0 )
			{
				//	매칭된 차량이 하나도 없는 경우 가장 상위 차량 선택 (위에서 0번째 차량)
				if( mSelectCarNo == carList[0] )
					mSelectCarNo = garageDataManager.GetConformCar( carList, mTrackTypeList );
				
				if(mSelectCarNo == 0 )
				{
					mIsNoMachingCar = true;
					mSelectCarNo = carList[0];
				}
				else
					mIsNoMachingCar = false;
			}
		
			garageScrollList.ShowRaceCarScrollList( carList, mTrackTypeList );
		}
	}

	private void ScrollListComplete()
	{
		garageScrollList.scrollListComplete -= this.ScrollListComplete;
		
		//	improved: scrolllist가 생성한 clone obj들이 실제 attach없이 position 값이 (0, 0, 0)에 고정되는 현상 방지
		//	interval 을 계속 줄여가면서 테스트를 해보니.. 소수점 0.01초 아래로 줄이면.. 스크롤창이 안뜨는 치명적인 버그 발생!!!
		//	때문에 trigger를 invoke의 실행이 보장되는 ScrollListComplete 가 끝나는 시점으로 바꾸어 주었음!!
		Invoke( "AttachCar", 0.001f );
		
		mIsEnableKey = true;
	}

	private void CardScrollListComplete()
	{
		playerCardScrollList.scrollListComplete -= this.CardScrollListComplete;
		
		if( mGarageState == GarageState.STATE_GARAGE_CARD_LIST )
		{
			mCost = 0;
			labelSellCardCost.text = string.Format("{0:n0}", mCost );

			if( mSelectCardNo != 0 && garageDataManager.GetCardCount( (short) mSelectCardNo ) != 0 )
			{
				//	card scrollbar의 사이즈가 고정이여서 생긴 문제를 해결하기 위하여
				//	받아온 ret값에 따라 선택했던 카드 정보를 초기화 할지 바로 종료할지를 분기한다.
				if( playerCardScrollList.AttachCardItem( (short) mSelectCardNo, mIsNewCard ) )
				{
					mIsEnableKey = true;
					SelectCardItem( mSelectCardNo );
				}
				else
					mSelectCardNo = 0;
			}
			else
			{
				mSelectCardNo = 0;
			}
		}

		ShowCarInfo( (short) mSelectCardNo );
		mIsEnableKey = true;
	}
	
	
	private void AttachCar()
	{
		if( mIsRentMode )
		{
			garageScrollList.AttachRentItem( mSelectRentUserNo );
			ShowRentCarInfo();
		}
		else
		{
			mIsEnableOverLimit = garageScrollList.AttachCarItem( mSelectCarNo );

			if( mSelectCarNo == 0 )
				InitCarValue();
			else
				SelectCar( mSelectCarNo, mIsEnableOverLimit );
		}
		
		RequestErrorHandler.instance.SetDisableScreen( false );
		LoadMenuManager.instance.DestroyBeforeMenu( atlasGarageV2.name );

		//	result에 매칭되는 차가 없을 경우 검색버튼을 누르면 차고 선택 페이지에서 경고문이 출력되도록 처리
		//	Collabo 가 아닌 challenge 모드에서 차종 필터 기능을 막아버리기 때문에 특별한 처리가 필요없음
		if( mGarageState == GarageState.STATE_GARAGE_RACE && mIsNoMachingCar )
		{
			string confirmUsableCarType = string.Empty;
			
			//	도로의 환경에 맞는 차종을 맞추기위해 product에 넘어온 차종 등록 값들이 1개 일 경우와 2개일 경우를 분리.. (각 갯수에 맞는 검사식을 이용)
			if( mTrackTypeList.Count == 1 )
			{
				//	Track type value에 의존된 검사 조건 설정.
				switch(mTrackTypeList[0])
				{
					case 0: confirmUsableCarType = "ONROAD"; 		break;
					case 1: confirmUsableCarType = "ONROAD_RAIN"; 	break;
					case 2: confirmUsableCarType = "OFFROAD"; 		break;
					case 3: confirmUsableCarType = "OFFROAD_RAIN"; 	break;
				}
				
			}
			else if( mTrackTypeList.Contains( 1 ) == true || mTrackTypeList.Contains( 3 ) == true )
			{
				//	비오는 날의 도로는 항상 typelist A,B 를 2개하여 넘어온다 하나라도 우천 주로가 있다면 onroad tire를 사용
				//	즉, 2개 이상의 값을 가지며 그 중 하나라도 비오는 날의 도로가 있다면 onroad tire를 사용
				confirmUsableCarType = "ON_OFF_ROAD_RAIN";
			}
			else
			{
				//	1개 이상의 검사조건이 등록되어 있어야 하지만 우천 및 flash back기록에서 검색된 값이 없을 경우 (환경설정에 잆는 도로의 Track type만 검색하기 때문)
				//	모든 타입의 타이어를 화면에 보여주면서 문구는 on_off_road.. 미상의 road라 임시 처리
				confirmUsableCarType = "ON_OFF_ROAD";
			}

			panelNoMatchCar.SetActive( true );
			labelNoMatchCar.text = string.Format(Localization.Localize("NO_CARS"), Localization.Localize(confirmUsableCarType));
		}
		else
		{
			panelNoMatchCar.SetActive( false );
		}
	}

	
	public void SelectToggleMyCar()
	{
		// While input is locked, the toggles are pushed back to the current mode, so the UI never
		// shows a mode that was not entered.
		if( mIsEnableKey == false )
		{
			//	셋팅 값에 따른 나의 차고/ 렌탈샵 toggle set
			if( mIsRentMode )
			{
				toggleRent[0].value = false;
				toggleRent[1].value = true;
			}
			else
			{
				toggleRent[0].value = true;
				toggleRent[1].value = false;
			}
			return;
		}

		mIsEnableKey = false;
		
		mIsRentMode = false;
		garageScrollList.RemoveScrollList();
		
		NGUITools.SetActive( objRentInfo, false );
		NGUITools.SetActive( objCardInfo, true );
		NGUITools.SetActive( objMyInfo, true );
		
		mSelectCarNo = 0;
		mSelectRentUserNo = 0;

		ShowTitleCarBtn( true );
		ResetList();
	}
	
	public void SelectToggleRentCar()
	{
		if( mIsEnableKey == false )
		{
			if( mIsRentMode )
			{
				toggleRent[0].value = false;
				toggleRent[1].value = true;
			}
			else
			{
				toggleRent[0].value = true;
				toggleRent[1].value = false;
			}
			return;
		}

		mIsEnableKey = false;
		mIsRentMode = true;

		panelNoMatchCar.SetActive( false );

		ShowTitleCarBtn( false );

		//	reset label value
		InitCarValue();

		garageScrollList.RemoveScrollList();

		NGUITools.SetActive( objMyInfo, false );
		NGUITools.SetActive( objCardInfo, false );
		NGUITools.SetActive( objRentInfo, true );
		NGUITools.SetActive( objRentOwnerInfo, false );
		
		labelEmptyCar.text = string.Empty;
		mSelectCarNo = 0;
		mSelectRentUserNo = 0;
		
		//	ShowRentCarList 함수에서 받아온 ret값(결과 값)이 정상일 때만 EnableKey를 해제  
		garageDataManager.RequestRentCarList( this.ShowRentCarList );
	}
	
	private void ShowRentCarList( int curRentCount, int maxRentCount )
	{
		mEnableRentMaxCount		= maxRentCount;
		// The label shows the remaining slots, not the used ones. For example, max 5 with 2 rented
		// shows 3. The key stays locked until ResetList's list completes, unless the list is
		// empty.
		mEnableRentCount		= mEnableRentMaxCount - curRentCount;
		
		labelRentCount.text		= string.Format( "{0}", mEnableRentCount );
		labelRentMaxCount.text	= string.Format( "{0}", mEnableRentMaxCount );
		
		if( garageDataManager.rentCarUserList.Count <= 0 )
		{
			labelEmptyCar.text = Localization.Localize("CLANGARAGE_EMPTYCLANCAR");
			mIsEnableKey = true;
		}
		else
		{
			labelEmptyCar.text = string.Empty;
			ResetList();
		}
	}

	public void SelectRentCar( long userNo )
	{
		// -1 is the "no owner" value from the list, so it is ignored.
		if( userNo == -1 )
			return;

		mSelectRentUserNo = userNo;
		ShowRentCarInfo();
	}
	
	public void SelectCar( short carNo, bool isEnableOverLimit )
	{
		if( mIsEnableKey == false )
			return;
		
		mSelectCarNo = carNo;
		//	reset label value
		InitCarValue();
		
		mIsEnableOverLimit = isEnableOverLimit;
		
		//	change select car info
		if( mSelectCarNo != -1 )
		{
			//	change title carStatus Btn
			if( mSelectCarNo == DataManager.instance.titleCarNo )
				btnTitleCar.value = true;
			else
				btnTitleCar.value = false;
			
			ShowCarInfo( mSelectCarNo );
		}
		else
		{
			if( mGarageState == GarageState.STATE_GARAGE_MAIN )
				garageScrollList.DetachCarItem( true );
			else
				garageScrollList.DetachCarItem( false );
		}
	}

	//	튜토리얼 레이스 완료 후 다시 차고 선택페이지로 넘어왔을때 더미UI 를 보여줘야하는 구분 작업이 추가 되었음
	public void OpenDummyGarageMenuInRace()
	{
		if( GarageDataManager.isStartTuningTutorial && mIsTutorialEnableKey )
		{
			mIsTutorialEnableKey = false;
			mIsTutorialComplete = true;
			
			ShowTutorialComment();
			
			NGUITools.SetActive( panelGarageInRace.gameObject, true );

			//	car icon
			GameObject objCarInfo = uiGarageCarInfo.transform.Find("UI-CarInfo").gameObject;
			UITexture carIcon = objCarInfo.transform.Find("Texture_Icon").GetComponent<UITexture>();
			string carFileName = string.Format( "{0}", mSelectCarNo );
			StartCoroutine( LoadCarIcon( carIcon, carFileName ) );

			//	car Grade
			UILabel carGradeLv = objCarInfo.transform.Find("Label-Level").GetComponent<UILabel>();
			UISprite carUniqueIcon = objCarInfo.transform.Find("UniqueIcon").GetComponent<UISprite>();
			
			carUniqueIcon.spriteName = "grge_sell_count_wing_nm";
			
			//	car gas
			UISlider carGas = objCarInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
			carGas.value = 1.0f;
			
			int grade = 1;

			carGradeLv.text = string.Format( "{0}", grade );
			
			UISprite carGradeSprite = objCarInfo.transform.Find("Grade").GetComponent<UISprite>();
			carGradeSprite.spriteName = string.Format( "popup_c{0}", 0 );
				
			//	car OverLimit
			for( int index = 0 ; index < 3 ; ++index )
			{
				string overLimitPath = string.Format( "UI-OverLimit/OverLimit{0}",  index + 1 );
				GameObject objOverLimit = objCarInfo.transform.Find(overLimitPath).gameObject;
				NGUITools.SetActive( objOverLimit, false );
			}

			return;
		}
	}
	
	//	in garage(mode: race)에서 Car job 메뉴 바로가기 버튼!!!
	public void OpenGarageMenuInRace()
	{
		//	혹시 모르니 선택하지 않았거나 차가 없는 상태에서는 오픈 하지 못 하개
		if( !mIsEnableKey || mSelectCarNo == 0 )
			return;

		NGUITools.SetActive( panelGarageInRace.gameObject, true );

		//	car icon
		GameObject objCarInfo = uiGarageCarInfo.transform.Find("UI-CarInfo").gameObject;
		UITexture carIcon = objCarInfo.transform.Find("Texture_Icon").GetComponent<UITexture>();

		UILabel carGradeLv = objCarInfo.transform.Find("Label-Level").GetComponent<UILabel>();
		UISprite carPossibleRaceType = objCarInfo.transform.Find("CarDecoIcon").GetComponent<UISprite>();
		UISprite carUniqueIcon = objCarInfo.transform.Find("UniqueIcon").GetComponent<UISprite>();
		
		carUniqueIcon.spriteName = GarageDataManager.GetScrollCardIconName( (short) mSelectCarNo );
		
		carPossibleRaceType.spriteName = "grge_sell_deco";

		//	toggle Car job Btn & Select carInfo
		player_car_info	playerCarInfo		= garageDataManager.GetPlayerCarInfo( mSelectCarNo );

		int carLevel 			= playerCarInfo.GetPropTable((short) 324);
		int carNumericLevel 	= playerCarInfo.GetPropTable((short) 325);

		//	get overLimitInfo
		int carMaxOverLimit 	= garageDataManager.GetCarMaxOverLimitCount( mSelectCarNo );
		int carOverLimit		= garageDataManager.GetCarOverLimitCount( mSelectCarNo );	

		//	car grade
		int carGrade			= GarageDataManager.GetCarGrade( mSelectCarNo );
		int carEnableOverLimit	= garageDataManager.GetCarEnableOverLimit( mSelectCarNo );

		// The card numbers come from the car number's tens: the same base with last digit 1 and 2.
		// For example, car 1022 gives 1021 and 1022.
		int normalCardNo		= (mSelectCarNo / 10 * 10) + 1;
		int wingCardNo			= (mSelectCarNo / 10 * 10) + 2;
		int normalCardCount		= garageDataManager.GetCarCardCount( (short) normalCardNo );
		int wingCardCount		= garageDataManager.GetCarCardCount( (short) wingCardNo );

		//	car gas
		int carMaxGauge			= playerCarInfo.GetPropTable((short) 722);
		int openGauge			= playerCarInfo.GetPropTable((short) 724 );
		
		UISlider carGas = objCarInfo.transform.Find("Gas-Bar").GetComponent<UISlider>();
		// If the max gauge is 0, this divides by zero and gives NaN or infinity. A full bar,
		// exactly 1, disables the refuel button.
		carGas.value = ( (float) openGauge / (float) carMaxGauge );
		
		//	open gas button for tutorial
		UIButton	btnOpenGas = panelGarageInRace.gameObject.transform.Find("UI-BaseMenu/Button-Gasoline").GetComponent<UIButton>();
		UILabel		labBtnOpenGas = btnOpenGas.gameObject.transform.Find("Label").GetComponent<UILabel>();
		
		if( carGas.value == 1.0f )
		{
			btnOpenGas.isEnabled = false;
			labBtnOpenGas.color = new Color( 0.5f, 0.5f, 0.5f );
		}
		else
		{
			btnOpenGas.isEnabled = true;
			labBtnOpenGas.color = new Color( 1.0f, 1.0f, 1.0f );
		}
		
		
		
		//	하단 2개의 타이어 타입 중 매칭 되는 타이어가 있는지 검사하여 아이콘을 채움.
		game_car_info	gameCarInfo	= garageDataManager.GetGameCarInfo( mSelectCarNo );
		List<int> carTypeList = GarageDataManager.GetCarTypeList( gameCarInfo );
		
		// Any single shared type between track and car is enough to show the OK icon. The break
		// only leaves the inner loop.
		for( int i = 0 ; i < mTrackTypeList.Count ; ++i )
		{
			foreach( int type in carTypeList )
			{
				if( mTrackTypeList[i] == type )
				{
					carPossibleRaceType.spriteName = "grge_sell_ok";
					break;
				}
			}
		}
		
		carGradeLv.text = string.Format( "{0}", carLevel );
		
		
		string carFileName = string.Format( "{0}", mSelectCarNo );
		StartCoroutine( LoadCarIcon( carIcon, carFileName ) );
		
		UISprite carGradeSprite = objCarInfo.transform.Find("Grade").GetComponent<UISprite>();
		// Grades start at 1 and sprite suffixes start at 0. So grade 3 uses "popup_c2".
		carGradeSprite.spriteName = string.Format( "popup_c{0}", carGrade - 1 );
				
		UISprite carUniqueIconTemp = objCarInfo.transform.Find("UniqueIcon").GetComponent<UISprite>();
		
		// A car number ending in 2 takes the special wing icon, and any other ending takes the
		// normal one. This matches the card numbering above.
		if( mSelectCarNo % 10 == 2 )
		{
			carUniqueIconTemp.spriteName = "grge_sell_count_wing_sp";
		}
		else
		{
			carUniqueIconTemp.spriteName = "grge_sell_count_wing_nm";
		}

		GameObject objNormalWing = objCarInfo.transform.Find("UniqueCarIconEx").gameObject;
		NGUITools.SetActive( objNormalWing, false );
		
		//	over Limit
		bool isSuccessEnableOverLimit = false;
		for( int index = 0 ; index < 3 ; ++index )
		{
			string overLimitPath = string.Format( "UI-OverLimit/OverLimit{0}",  index + 1 );
			GameObject objOverLimit = objCarInfo.transform.Find(overLimitPath).gameObject;
			objOverLimit.SetActive(true);

			UISprite bg = objOverLimit.gameObject.transform.Find("Background").GetComponent<UISprite>();
			UISprite checkMark = objOverLimit.gameObject.transform.Find("Checkmark").GetComponent<UISprite>();
			
			if( carMaxOverLimit >= index + 1 )
			{
				NGUITools.SetActive( bg.gameObject, true );
				checkMark.spriteName = string.Empty;
				if( carOverLimit >= index + 1 )
				{
					checkMark.spriteName = "grge_sell_count_blue";
					
					checkMark.gameObject.GetComponent<TweenAlpha>().Play(false); // tween alpha
					
					// The extra wing icon shows only on the last filled slot, only when every
					// over-limit slot is filled, only for a normal car, and only if a wing card is
					// held.
					if( carMaxOverLimit == carOverLimit && carOverLimit == index + 1 && carUniqueIconTemp.spriteName == "grge_sell_count_wing_nm" && wingCardCount > 0 )
					{
						NGUITools.SetActive( objNormalWing, true );
					}
				}
				//	 업그레이드가 가능할 경우 (1개의 마크만 표시함, 파란색 > Play animation, 주황색 > Play none animation)
				//	맨처음 '업그레이드 가능' 마크 표시가 우선되니 check를 한번이라도 하면 isSuccessEnableOverLimit = true; 를 해줌, 이후 새로운 숫자 없이 다시 return
				else if( carEnableOverLimit > 0 && isSuccessEnableOverLimit == false )
				{
					if( wingCardCount > 0 )
					{
						checkMark.spriteName = "grge_sell_count_orange";
					}
					else if( normalCardCount > 0 )
					{
						checkMark.spriteName = "grge_sell_count_blue";
					}
					
					isSuccessEnableOverLimit = true;
				}
			}
			else
			{
				NGUITools.SetActive( objOverLimit, false );
			}
		}

		//	in garage 우측 상단의 경험치 표시 버튼 업그레이드 가능 표시
		if( carLevel < carNumericLevel && DataManager.instance.playerCardDictionary.Count > 0 )
		{
			NGUITools.SetActive( enableTuningIcon[2].gameObject, true );
		}
		else
		{
			NGUITools.SetActive( enableTuningIcon[2].gameObject, false );
		}
	}
	
	public void CloseGarageMenuInRace()
	{
		NGUITools.SetActive( panelGarageInRace.gameObject, false );
	}

	private void ShowCarTypeIcon( game_car_info carInfo )
	{
		//	carTypeList in gameCarInfo
		List<int> carTypeList		= GarageDataManager.GetCarTypeList( carInfo );

		UISprite sprite1 = panelBottom.gameObject.transform.Find("UI-CarType/Checkmark1").GetComponent<UISprite>();
		UISprite sprite2 = panelBottom.gameObject.transform.Find("UI-CarType/Checkmark2").GetComponent<UISprite>();
		
		NGUITools.SetActive( sprite1.gameObject, false );
		NGUITools.SetActive( sprite2.gameObject, false );

		spriteCarTypeIcon[0].spriteName 			= GarageDataManager.GetCarTypeIconSpriteName( -1 );
		spriteCarTypeIcon[1].spriteName 			= GarageDataManager.GetCarTypeIconSpriteName( -1 );

		string typeStringValue = string.Empty;
		
		// The first car type sets the label alone. A second type replaces it with a combined
		// on/off-road label, which is the rain variant if that second type is 1 or 3.
		// mMatchingIndex keeps the matched track type per slot, and -1 means no match. Callers
		// must reset it to -1 first, as ShowRentCarInfo does.
		for( int loop = 0 ; loop < carTypeList.Count ; ++loop )
		{
			foreach( int type in mTrackTypeList )
			{
				if( type == carTypeList[ loop ] )
				{
					mMatchingIndex[ loop ] = type;
					break;
				}
			}
			
			if( loop == 0 )
			{
				spriteCarTypeIcon[0].spriteName 			= GarageDataManager.GetCarTypeIconSpriteName( carTypeList[loop] );
				
				switch(carTypeList[loop])
				{
					case 0: typeStringValue = "ONROAD"; 	break;
					case 1: typeStringValue = "ONROAD_RAIN"; break;
					case 2: typeStringValue = "OFFROAD"; 	break;
					case 3: typeStringValue = "OFFROAD_RAIN"; break;
				}
			}
			else
			{
				spriteCarTypeIcon[1].spriteName 			= GarageDataManager.GetCarTypeIconSpriteName( carTypeList[loop] );
				if(carTypeList[loop] == 1 || carTypeList[loop] == 3)
				{
					typeStringValue = "ON_OFF_ROAD_RAIN"; 	
				}
				else
				{
					typeStringValue = "ON_OFF_ROAD"; 
				}
			}
		}
		labelCarInfo[1].text = Localization.Localize(typeStringValue);

		//	타입별 UI set
		//	result 진입..
		//	mMatchingIndex의 array는 0번째 인덱스 스프라이트부터 차례대로 weight를 설정해주므로
		//	0번째 스프라이트를 담당하는 1번째 weight(array)가 -1인지 아닌지를 검사하여 0번째 스프라이트 object의 움직임을 관장하게 된다.
		if( mGarageState == GarageState.STATE_GARAGE_RACE )
		{
			for( int i = 0 ; i < mMatchingIndex.Length ; ++i )
			{
				if( mMatchingIndex[ i ] != -1 )
				{
					if( i == 0 )
					{
						NGUITools.SetActive( sprite1.gameObject, true );
						sprite1.gameObject.GetComponent<TweenAlpha>().ResetToBeginning(); // tween alpha
					}
					else
					{
						NGUITools.SetActive( sprite2.gameObject, true );
						sprite2.gameObject.GetComponent<TweenAlpha>().ResetToBeginning(); // tween alpha
					}
				}
			}
			
			//	check 된 갯수에 따라 tween animation 실행 (2개의 아이콘 체크가 되어있다면 한번에 앞뒤 움직임, 하나만 체크되어 있을 경우 뒤로 한번만 움직임)
			if( mMatchingIndex[ 0 ] != -1 && mMatchingIndex[ 1 ] != -1 )
			{
				sprite1.gameObject.GetComponent<TweenAlpha>().Play(true); // tween alpha
				sprite2.gameObject.GetComponent<TweenAlpha>().Play(true); // tween alpha
			}
			else if( mMatchingIndex[ 0 ] != -1 )
			{
				sprite1.gameObject.GetComponent<TweenAlpha>().Play(true); // tween alpha
			}
			else if( mMatchingIndex[ 1 ] != -1 )
			{
				sprite2.gameObject.GetComponent<TweenAlpha>().Play(true); // tween alpha
			}
		}
	}

	private void ShowRentCarInfo()
	{
		NGUITools.SetActive( objRentOwnerInfo, true );
		
		//	매칭 인덱스 리셋!!
		mMatchingIndex[ 0 ]	= -1;
		mMatchingIndex[ 1 ]	= -1;
		
		player_clan_rent_car_info rentCar = garageDataManager.GetRentCarInfo( mSelectRentUserNo );
		
		labelRentUserLv.text = string.Format( "{0}", rentCar.GetPropTable( (short) 313 ) );
		labelRentUser.text = string.Format( "{0}", rentCar.GetTextTable( (short) 403 ) );
		
		int carNo					= rentCar.GetPropTable((short)tellalix.util.PlayerClanRentCarInfoCode.CAR_NO);
		mSelectCarNo				= (short) carNo;
		
		int characterLevel			= rentCar.GetPropTable((short) 324 );
		int characterNumericLevel	= rentCar.GetPropTable((short) 325 );

		game_car_info gameCarInfo		= garageDataManager.GetGameCarInfo( (short) carNo );

		labelCarInfo[0].text = Localization.Localize( GarageDataManager.GetCarName( (short) carNo ) );
		
		Dictionary<short, game_car_level_stat_info> carStatList = gameCarInfo.GetLevelStatTableInfo().GetLevelStatTable();
		
		// This throws KeyNotFoundException if the owner's car level has no stat row.
		game_car_level_stat_info carStateInfo = carStatList[ (short) characterLevel ];
		
		int fullMaxLevel = garageDataManager.GetFullMaxLevel( (short) carNo );
		
		sliderCarInfo[0].value	= ( (float) characterNumericLevel / (float) fullMaxLevel );
		// Speed is divided by 12 and then scaled so that a value of 3500 fills the bar. For
		// example, 1750 gives 0.5.
		sliderCarInfo[1].value	= ( carStateInfo.GetPropTable((short) 449 ) / 12.0f / 291.66666f );
		sliderCarInfo[2].value	= (  carStateInfo.GetPropTable((short) 450 ) / 100.0f );
		
		//	labelCarInfo[0]	= CarName
		//	labelCarInfo[1] = Drive Type
		labelCarInfo[2].text	= string.Format( "{0:n0}", characterNumericLevel );
		labelCarInfo[3].text	= string.Format( "{0:n0}", (int) ( carStateInfo.GetPropTable((short) 449 ) * kpm_to_mph / 12.0f ) );
		labelCarInfo[4].text	= string.Format( "{0:n0}", carStateInfo.GetPropTable((short) 450 ) );

		labelCarInfo[5].text	= string.Format( "{0:n0}", garageDataManager.GetCarCardCount( (short) carNo ) + garageDataManager.GetJokerCardCount( (short) carNo ) );
		
		// Cornering is the integer mean of three stats minus a base of 100. The slider spans 0 to
		// 120 above that base. For example, stats 160, 170 and 180 give a mean of 170, which shows
		// 70 and a slider of about 0.58.
		int cornering			= ( carStateInfo.GetPropTable((short) 441 ) + carStateInfo.GetPropTable((short) 442 ) + carStateInfo.GetPropTable((short) 443 ) ) / 3;
		labelCarInfo[6].text	= string.Format( "{0:n0}", (cornering - 100 ));
		sliderCarCornering.value = ( cornering - 100 ) / 120f;
		
		// Acceleration uses the same base of 100 with a span of 150. For example, a mean of 175
		// shows 75 and a slider of 0.5.
		int accel				= ( carStateInfo.GetPropTable((short) 444 ) + carStateInfo.GetPropTable((short) 445 ) + carStateInfo.GetPropTable((short) 446 ) ) / 3 - 100;
		labelCarInfo[7].text	= string.Format( "{0:n0}", accel );
		sliderCarAccel.value = ( accel / 150f );

		SetAccelType( labelCarInfo[8], carStateInfo );

		ShowCarTypeIcon( gameCarInfo );
	}

	//	튜닝시 바뀐 차량에 맞춰 가속/코너링/최고속도 강도 라벨 변환
	private void SetAccelType( UILabel label, game_car_level_stat_info info )
	{
		List<int> valueList = new List<int>();

		int accel = info.GetPropTable((short) 444 );
		int acceleration = info.GetPropTable((short) 445 );
		int handling = info.GetPropTable((short) 446 );

		valueList.Add( accel );
		valueList.Add( acceleration );
		valueList.Add( handling );

		// After sorting, index 2 is the largest. On ties, the first check wins, so 445 beats 444,
		// and 444 beats 446.
		valueList.Sort();

		//	제일 높은 능력치의 수치가
		//	/니까 핸들링이 가장 높다면 Easy to drive! 즉, 적절히 밟아주지만 능력치에 어울리지 않게 밟는다면 오버스피드가 발생한다고 생각하여 High Speed. 도 요청에 의한 변경
		int ability = valueList[2];

		string strAccelType = string.Empty;

		if( ability == acceleration )
		{
			strAccelType = "ACCELTYPE_INFO2";
		}
		else if( ability == accel )
		{
			strAccelType = "ACCELTYPE_INFO1";
		}
		else
		{
			strAccelType = "ACCELTYPE_INFO3";
		}
		
		label.text = Localization.Localize( strAccelType );
	}
}
