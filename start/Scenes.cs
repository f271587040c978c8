// The start: the content of the scenes and Resources prefabs that the code loads by name (none ship with
// the project). Each gets only its root objects and the project's own components that the code expects
// to find there; the engine stand-in fills their inspector fields with blank parts.
using System;
using System.Linq;
using UnityEngine;
using WrtSoundEffect;

namespace GameStart
{
	public static partial class Scenes
	{
		/// <summary>What Unity does when the game starts: the scenes are there, and the first one loads.</summary>
		public static void StartGame()
		{
			Register();
			Application.LoadLevel("Splash");
		}

		static void Register()
		{
			EngineHost.RegisterScene("Splash", () => Root("Splash", typeof(SplashSceneController)));
			EngineHost.RegisterScene("Initial", Initial);
			EngineHost.RegisterScene("MainMenu", MainMenu);
			EngineHost.RegisterScene("*", Track);
			// the menus (prefabs/<bundle>/<asset>, under UI Root/Camera) and the race's parts, each with the
			// script on its root that the code reads (menus whose script the project lacks stay blank)
			Prefab("prefabs/UIMain/MainTimeLine", typeof(UIMainTimeLine));
			EngineHost.RegisterPrefab("prefabs/UIMission/Mission", MissionMap);
			EngineHost.RegisterPrefab("prefabs/UIMission/MissionStage", MissionStage);
			EngineHost.RegisterPrefab("prefabs/UIMission/UISpecialMissionMain", SpecialMissions);
			EngineHost.RegisterPrefab("prefabs/UIGacha/Gacha", Gacha);
			EngineHost.RegisterPrefab("prefabs/UIDualGarage/DualGarage", Garage);
			EngineHost.RegisterPrefab("prefabs/UILeague/League", prefab =>
			{
				// its buttons, the season reward popup's five rows (rank range, reward), and the panels
				// that open over the screen, closed
				UILeague league = prefab.GetComponent<UILeague>();
				Buttons(prefab, "GO", "goPanelTop/Texture/Back", "ClsReward", "goPanelLeft/LeagueRank");	// History: the screen wires it
				league.m_goSeasonRewardListRank = Parts(league.m_goSeasonRewardPopup, "m_goSeasonRewardListRank", 5);
				league.m_goSeasonRewardListReward = Parts(league.m_goSeasonRewardPopup, "m_goSeasonRewardListReward", 5);
				foreach (Component c in new Component[] { league.trPanelGrade, league.trPanelFinalReward, league.trPanelDailyReward,
					league.trPanelDailyRewardPopup, league.trPanelClassReward, league.m_goSeasonRewardPopup.transform })
					c.gameObject.SetActive(false);
				foreach (GameObject table in Parts(league.trPanelClassReward.gameObject, "RewardTable", 7).Skip(1))
					table.SetActive(false);	// the class reward's tables 1-6: the player's class opens its own
			});
			EngineHost.RegisterPrefab("prefabs/UILeague/LeagueAmateur", prefab =>
			{
				// its buttons, and the achieve reward panel with its list (filled when first opened), closed
				UILeagueAmateur league = prefab.GetComponent<UILeagueAmateur>();
				Buttons(prefab, "GO", "goPanelTop/Texture/Back", "goPanelLeft/LeagueRank", "goPanelLeft/TrackRecord/Reward");
				Part(league.goPanelAmateurReward, "RewardList").SetActive(false);
				league.goPanelAmateurReward.SetActive(false);
			});
			EngineHost.RegisterPrefab("prefabs/UILeague/LeagueHistory", prefab =>
				Buttons(prefab.GetComponent<UILeagueHistory>().gameObject, "goPanelTop/Texture/Back"));
			EngineHost.RegisterPrefab("prefabs/UILeague/LeagueHistoryDetail", prefab =>
				Button(Part(prefab.GetComponent<UILeagueHistoryDetail>().gameObject, "goPanelTop/Texture/Back"), prefab, "OnBack"));
			// the league's rank screens: the league screen that opens one hands it itself (the prefab holds no screen)
			EngineHost.RegisterPrefab("prefabs/UIWorldRank/LeagueWorldRank", prefab =>
			{
				UILeagueWorldRank rank = prefab.GetComponent<UILeagueWorldRank>();
				Drop(rank.uiLeague, rank.uiLeagueAmateur);
				rank.uiLeague = null;
				rank.uiLeagueAmateur = null;
			});
			EngineHost.RegisterPrefab("prefabs/UIWorldRank/LeagueSeasonRank", prefab =>
			{
				UILeagueSeasonRank rank = prefab.GetComponent<UILeagueSeasonRank>();
				Drop(rank.uiLeague, rank.uiLeagueAmateur);
				rank.uiLeague = null;
				rank.uiLeagueAmateur = null;
				rank.m_goSeasonRewardListRank = Parts(rank.m_goSeasonRewardPopup, "m_goSeasonRewardListRank", 5);
				rank.m_goSeasonRewardListReward = Parts(rank.m_goSeasonRewardPopup, "m_goSeasonRewardListReward", 5);
				rank.m_goSeasonRewardPopup.SetActive(false);
			});
			Prefab("prefabs/UIWorldRank/MissionWorldRank", typeof(UIMissionWorldRank));
			EngineHost.RegisterPrefab("prefabs/UICup/UIChallengeCup", prefab =>
			{
				// the challenge and expert tabs: one toggle group, each tab's tap telling the screen
				UICupMain cup = prefab.GetComponent<UICupMain>();
				cup.m_tgBasic.group = cup.m_tgExpert.group = 1;
				Button(cup.m_tgBasic.gameObject, prefab, "OnToggleBasicClick");
				Button(cup.m_tgExpert.gameObject, prefab, "OnToggleExpertClick");
				// the chosen class's copy sits as deep as the class list's entries (their retry button tells
				// the screen three levels up)
				Under(Part(prefab, "Detail"), cup.m_goDummyParent.transform);
				// the detail's tweens (the class's copy and the ranking moving in) wait until the screen plays them
				foreach (UITweener t in new UITweener[] { Part(prefab, "Scroll View_cupDetailScrollView").GetComponent<TweenPosition>(),
					cup.m_goDummyParent.GetComponent<TweenPosition>(), cup.m_goDummyParent.GetComponent<TweenAlpha>() })
					t.enabled = false;
			});
			RegisterClan();
			EngineHost.RegisterPrefab("prefabs/UIPractice/Practice", Practice);
			EngineHost.RegisterPrefab("prefabs/UIBlueTooth/BlueTooth", BlueTooth);
			EngineHost.RegisterPrefab("prefabs/UICarCollection/CarCollection", CarCollection);
			EngineHost.RegisterPrefab("prefabs/UIFriend/Friend", Friend);
			Prefab("prefabs/Message/Message", typeof(MessageUIManager));
			Prefab("Popup/Panel-Popup", typeof(PopupUIManager));
			Prefab("Sounds/StartSound", typeof(StartSoundHandler));
			RaceResults();
			EngineHost.RegisterPrefab("Race/Mission", MissionResult);
			EngineHost.RegisterPrefab("Race/BlueToothResult", BlueToothResult);
			EngineHost.RegisterPrefab("Race/RaceResult", prefab =>
			{
				LimitSeller(Part(UICameraOf(Part(prefab, "UI Root")), "Panel-LimitSellerPopup", typeof(LimitShopUIManager)));
			});
			EngineHost.RegisterPrefab("Hud/HUD_UI", prefab =>
			{
				GameUIHandler hud = prefab.GetComponent<GameUIHandler>();
				prefab.AddComponent<CarControllerUserInput>();	// its car is the player's, handed over at run time
				Under(Part(UICameraOf(prefab), "Anchor/Panel"), hud.sliderNitro);	// sized by its panel's anchor
				hud.ui_object_Inputs.GetComponent<UIUserInputs>();
				hud.ui_object_RaceCountdown.GetComponent<UIRaceCountdownHandler>();
				hud.ui_object_MiniMap.GetComponent<UIMiniMapHandler>();
				// the video capture's record and stop buttons, the recording's time on the stop button
				Button(hud.trStartRecording.GetComponent<UIButton>(), hud, "StartRecording");
				Button(hud.trStopRecording.GetComponent<UIButton>(), hud, "StopRecording");
				Under(hud.trStopRecording.gameObject, hud.labelRecTime);
				MissionRank(hud);
				PauseMenu(hud);
			});
			EngineHost.RegisterPrefab("NewUser/Panel-PlayerInfo", prefab =>
			{
				InitialPlayerInfo info = prefab.GetComponent<InitialPlayerInfo>();
				info.inputNickName.label = info.labelNickName;
				Under(info.inputNickName.gameObject, info.labelNickName);
				Under(info.uiPlayerNickName, info.inputNickName);
			});
			EngineHost.RegisterPrefab("prefabs/UIMain/Main", prefab =>
			{
				// the attendance panel and its result popup open over the menu when there is a reward
				// (the back key closes them while they are open); the league lock shows only when locked
				UIMain main = prefab.GetComponent<UIMain>();
				Under(main.m_goPanelDailyReward, main.m_lbDailyRewardTitle, main.m_goDayRewardInfoItem.transform);
				Under(main.m_goDailyRewardPopup, main.m_lbDailyRewardPopupTitle, main.m_lbDailyRewardPopupDesc);
				// the daily quest panel, the coupon code popup and the review popup open when asked
				Under(main.m_plDailyQuest, main.m_scmSandClock, main.m_lbQuestTitle, main.m_lbQuestReward, main.m_lbQuestInfo, main.m_lbQuestRemainHour, main.m_lbQuestRemainMin, main.m_lbQuestOkButton);
				Under(main.m_plEventCodePopup.gameObject, main.m_ipCodeInput_1, main.m_ipCodeInput_2, main.m_ipCodeInput_3, main.m_ipCodeInput_4, main.m_lbEventDesc);
				Under(main.m_goEvaluationPopup, main.m_goEvalAppleOkButton.transform, main.m_goEvalGoogleOkButton.transform);
				foreach (GameObject go in new[] { main.m_goPanelDailyReward, main.m_goDayRewardInfoItem, main.m_goDailyRewardPopup, main.m_goLeagueLockButton,
					main.m_plDailyQuest, main.m_plEventCodePopup.gameObject, main.m_goEvaluationPopup })
					go.SetActive(false);
				main.packItemObject = Parts(prefab, "packItemObject", 3);
				main.tutorialCharacter = Parts(prefab, "tutorialCharacter", 2);
				main.tutorialObject = Parts(prefab, "tutorialObject", 2);
			});
		}

		// the title scene: the persistent managers (each on its own object: a second copy destroys its
		// object) and the title screen under /UI/Camera
		static void Initial()
		{
			GameObject manager = Root("GameManager", typeof(GameManager), typeof(WRTCrashReport));
			GameSettings settings = Part(manager, "Setting", typeof(GameSettings)).GetComponent<GameSettings>();
			settings.carMockupPrefab = Car();
			settings.dustEmitters = Parts(settings.gameObject, "dustEmitters", 7).Select(g => g.GetComponent<ParticleEmitter>()).ToArray();
			settings.skidSounds = new AudioClip[7];	// one per terrain type, as the dust
			settings.engineSounds = new AudioClip[Enum.GetValues(typeof(CarPrefabEnum.EngineSound)).Length];
			settings.carPhysic = new PhysicMaterial { frictionDirection2 = Vector3.right };	// the wheels roll along the nose (local x)
			foreach (Type t in new[] { typeof(TransitionManager), typeof(AssetBundleManager),
				typeof(DataManager), typeof(IABManager), typeof(WRTCylarixHubListener), typeof(AuthConnector), typeof(LobbyConnector),
				typeof(LobbySender), typeof(RaceManager), typeof(CupManager), typeof(ExpertCupManager), typeof(GoogleAchieveManager),
				typeof(UIClanAtlasLoader), typeof(PracticeManager), typeof(RequestErrorHandler), typeof(RankData),
				typeof(BackKeyEventHandler), typeof(WWWDownloader), typeof(Localization), typeof(SoundEffectLoader), typeof(TestBed) })
				Root(t.Name, t);
			Root("NetworkGameManager", typeof(NetworkView), typeof(NetworkGameManager));
			GameObject camera = UICameraOf(Root("UI"));
			Part(camera, "Panel/Btn-Start").SetActive(false);	// shown once the hub has signed in (GameManager.ShowLoginButton)
			InitialDialogController dialog = Part(camera, "Panel/Dialog", typeof(InitialDialogController)).GetComponent<InitialDialogController>();
			Answer(dialog, dialog.yesGO, dialog.yesText, DialogController.ButtonEventType.Yes);
			Answer(dialog, dialog.noGO, dialog.noText, DialogController.ButtonEventType.No);
			Under(dialog.descGo, dialog.descText);
			Part(camera, "Panel/DownloadProgress", typeof(DownloadProgressManager));
		}

		// a dialog button (its label inside) that tells the dialog which answer was tapped
		static void Answer(InitialDialogController dialog, GameObject button, UILabel label, DialogController.ButtonEventType type)
		{
			Under(button, label);
			InitialButtonEventThrower thrower = button.GetComponent<InitialButtonEventThrower>();
			thrower.type = type;
			thrower.listener = dialog;
		}

		// the menu scene: UI Root with its camera; every menu is a prefab added under the camera
		static void MainMenu()
		{
			GameObject camera = UICameraOf(Root("UI Root", typeof(MainMenuManager), typeof(LoadMenuManager)));
			Part(camera, "Panel-Menu_loading/Sprite_bg_dark");
			UIHelp help = Part(camera, "Panel-HelpPopup", typeof(UIHelp)).GetComponent<UIHelp>();
			Under(help.trPanel.gameObject, help.labelTitle, help.labelDesc);	// the help window, closed
			help.trPanel.gameObject.SetActive(false);
			Options(Part(camera, "GameOptions", typeof(GameOptionsUIManager)));
			Part(camera, "Panel-Popup", typeof(PopupUIManager));
			GemShop(Part(camera, "Panel-Shop", typeof(ShopUIManager)));
			UserInfo(Part(camera, "Panel-UserInfoPopup", typeof(UIUserInfoPopupManager)));
			Part(camera, "Panel-CarInfoPopup", typeof(UICarInfoPopupManager));
			Part(camera, "Panel-RealTimeNotification", typeof(UIRealTimeNotificationManager));
			Part(camera, "BGMPlayer", typeof(UIBGMPlayer));
		}

		// the car that every racer is made from (its model and data come from Resources by car number)
		static GameObject Car()
		{
			GameObject car = EngineHost.NewPrefab("Car");
			car.GetComponent<MeshCollider>();	// the body's collider, which the car's parts point at
			CarBaseLogic logic = car.GetComponent<CarBaseLogic>();
			logic.carTyres = Parts(car, "Tyre", 4).Select(g => g.transform).ToArray();
			logic.carSteeringPivot = Parts(car, "SteeringPivot", 2).Select(g => g.transform).ToArray();
			foreach (Type t in new[] { typeof(CarGenerator), typeof(CarBodyRoll), typeof(PlayerNameHandler), typeof(WallChecker), typeof(CarAICollisionHandler) })
				car.GetComponent(t);
			Part(car, "LogicCollider", typeof(CarLapCounterHandler));
			return car;
		}

		// a track (any track number): a square lap of side 2R on wide flat ground (layer 16, its top at y 0), driven
		// counter-clockwise from the finish line in the middle of the first side; a lap-marker gate across the
		// middle of each side from the infield's centre outwards (turned as a car drives there), AI waypoints every
		// R/4 round the lap (the forward line from the finish line, the slow one the other way), the grids just
		// behind the finish line
		static void Track()
		{
			const float R = 50f;
			const int N = 32;
			Vector3[] corners = { new Vector3(-R, 0.3f, -R), new Vector3(R, 0.3f, -R), new Vector3(R, 0.3f, R), new Vector3(-R, 0.3f, R) };
			Vector3[] lap = Enumerable.Range(0, N).Select(i => (i + 4) % N).Select(i => Vector3.Lerp(corners[i / 8], corners[(i / 8 + 1) % 4], i % 8 / 8f)).ToArray();
			GameObject track = Root("Track");
			GameObject ground = Part(track, "Ground");
			ground.layer = 16;
			ground.GetComponent<BoxCollider>().size = new Vector3(10 * R, 1, 10 * R);
			ground.transform.position = new Vector3(0, -0.5f, 0);
			GameObject markers = Part(track, "LapMarkers");
			for (int i = 0; i < 4; i++)
			{
				// a car's local z is its up, its local x its heading
				GameObject gate = Part(markers, "LapMarker" + i);
				gate.transform.position = lap[i * N / 4];
				gate.transform.rotation = Quaternion.Euler(-90, -90 * i, 0);
				gate.GetComponent<BoxCollider>().size = new Vector3(20, 2 * R, 10);
			}
			markers.GetComponent<LapMarkerManager>();
			GameObject ai = Part(track, "AIManager");
			for (int i = 0; i < N; i++)
			{
				Part(ai, "FastWaypoints/" + i).transform.position = lap[i];
				Part(ai, "SlowWaypoints/" + i).transform.position = lap[(N - i) % N];
			}
			ai.GetComponent<AIManager>();
			GameObject spawner = Part(track, "Spawner");
			for (int i = 0; i < 8; i++)
			{
				// a car's local z is its up, its local x its heading
				Transform grid = Part(spawner, "RaceSpawn" + (i + 1)).transform, reverse = Part(spawner, "RaceSpawn_Reverse" + (i + 1)).transform;
				grid.position = lap[0] + new Vector3(-10 - 8 * (i / 2), 0, i % 2 == 0 ? -3 : 3);
				grid.rotation = Quaternion.Euler(-90, 0, 0);
				reverse.position = lap[0] + new Vector3(10 + 8 * (i / 2), 0, i % 2 == 0 ? 3 : -3);
				reverse.rotation = Quaternion.Euler(-90, 180, 0);
			}
			spawner.GetComponent<Spawner>();
			Root("CarShader", typeof(CarShader));
			Root("Loading").SetActive(false);	// the track's loading panel, hidden once the track has loaded (GameUIHandler.OnPause)
			GameObject camera = Root("Main Camera", typeof(Camera));
			camera.tag = "MainCamera";
			BaseGameLogic logic = Root("GameLogic").GetComponent<BaseGameLogic>();
			logic.mainCam = camera.transform;
			logic.startCams = new[] { Part(track, "StartCam") };
			logic.reverseCams = new[] { Part(track, "ReverseCam") };
		}

		// the UI camera that takes the touches
		static GameObject UICameraOf(GameObject root)
		{
			return Part(root, "Camera", typeof(Camera), typeof(UICamera));
		}

		static GameObject Root(string name, params Type[] components)
		{
			GameObject go = new GameObject(name);
			foreach (Type t in components) go.GetComponent(t);
			return go;
		}

		static GameObject Part(GameObject parent, string path, params Type[] components)
		{
			GameObject go = parent.transform.Find(path).gameObject;
			foreach (Type t in components) go.GetComponent(t);
			return go;
		}

		static void Prefab(string path, Type component)
		{
			EngineHost.RegisterPrefab(path, prefab => prefab.GetComponent(component));
		}

		// a menu's buttons that tell its OnClick(GameObject) which one was tapped (by the button's name)
		static void Buttons(GameObject menu, params string[] paths)
		{
			foreach (string path in paths) Button(Part(menu, path), menu, "OnClick");
		}

		// a button whose tap sends the menu the method (with the button as its argument)
		static void Button(GameObject button, GameObject menu, string method)
		{
			UIButtonMessage message = button.GetComponent<UIButtonMessage>();
			message.target = menu;
			message.functionName = method;
		}

		// the blank parts of an inspector list, named after the list (as many as the code reads)
		static GameObject[] Parts(GameObject parent, string name, int count)
		{
			return Enumerable.Range(0, count).Select(i => Part(parent, name + i)).ToArray();
		}

		// parts the engine made for references that the prefab leaves empty
		static void Drop(params Component[] parts)
		{
			foreach (Component c in parts) UnityEngine.Object.DestroyImmediate(c.gameObject);
		}

		static void Under(GameObject parent, params Component[] parts)
		{
			foreach (Component c in parts) c.transform.parent = parent.transform;
		}
	}
}
