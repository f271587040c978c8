// The start: the content of the scenes and Resources prefabs that the code loads by name (none ship with
// the project). Each gets only its root objects and the project's own components that the code expects
// to find there; the engine stand-in fills their inspector fields with blank parts.
using System;
using System.Linq;
using UnityEngine;
using WrtSoundEffect;

namespace GameStart
{
	public static class Scenes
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
			EngineHost.RegisterPrefab("NewUser/Panel-PlayerInfo", prefab =>
			{
				InitialPlayerInfo info = prefab.GetComponent<InitialPlayerInfo>();
				info.inputNickName.label = info.labelNickName;
				info.labelNickName.transform.parent = info.inputNickName.transform;
				info.inputNickName.transform.parent = info.uiPlayerNickName.transform;
			});
			EngineHost.RegisterPrefab("prefabs/UIMain/Main", prefab =>
			{
				// the attendance panel and its result popup open over the menu when there is a reward
				// (the back key closes them while they are open); the league lock shows only when locked
				UIMain main = prefab.GetComponent<UIMain>();
				Under(main.m_goPanelDailyReward, main.m_lbDailyRewardTitle, main.m_goDayRewardInfoItem.transform);
				Under(main.m_goDailyRewardPopup, main.m_lbDailyRewardPopupTitle, main.m_lbDailyRewardPopupDesc);
				foreach (GameObject go in new[] { main.m_goPanelDailyReward, main.m_goDayRewardInfoItem, main.m_goDailyRewardPopup, main.m_goLeagueLockButton })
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
			Part(manager, "Setting", typeof(GameSettings));
			foreach (Type t in new[] { typeof(TransitionManager), typeof(AssetBundleManager),
				typeof(DataManager), typeof(IABManager), typeof(WRTCylarixHubListener), typeof(AuthConnector), typeof(LobbyConnector),
				typeof(LobbySender), typeof(RaceManager), typeof(CupManager), typeof(ExpertCupManager), typeof(GoogleAchieveManager),
				typeof(UIClanAtlasLoader), typeof(PracticeManager), typeof(RequestErrorHandler), typeof(RankData),
				typeof(BackKeyEventHandler), typeof(WWWDownloader), typeof(Localization), typeof(SoundEffectLoader), typeof(TestBed) })
				Root(t.Name, t);
			Root("NetworkGameManager", typeof(NetworkView), typeof(NetworkGameManager));
			GameObject camera = UICameraOf(Root("UI"));
			InitialDialogController dialog = Part(camera, "Panel/Dialog", typeof(InitialDialogController)).GetComponent<InitialDialogController>();
			Answer(dialog, dialog.yesGO, dialog.yesText, DialogController.ButtonEventType.Yes);
			Answer(dialog, dialog.noGO, dialog.noText, DialogController.ButtonEventType.No);
			dialog.descText.transform.parent = dialog.descGo.transform;
			Part(camera, "Panel/DownloadProgress", typeof(DownloadProgressManager));
		}

		// a dialog button (its label inside) that tells the dialog which answer was tapped
		static void Answer(InitialDialogController dialog, GameObject button, UILabel label, DialogController.ButtonEventType type)
		{
			label.transform.parent = button.transform;
			InitialButtonEventThrower thrower = button.GetComponent<InitialButtonEventThrower>();
			thrower.type = type;
			thrower.listener = dialog;
		}

		// the menu scene: UI Root with its camera; every menu is a prefab added under the camera
		static void MainMenu()
		{
			GameObject camera = UICameraOf(Root("UI Root", typeof(MainMenuManager), typeof(LoadMenuManager)));
			Part(camera, "Panel-Menu_loading/Sprite_bg_dark");
			Part(camera, "Panel-HelpPopup", typeof(UIHelp));
			Part(camera, "GameOptions", typeof(GameOptionsUIManager)).SetActive(false);
			Part(camera, "Panel-Popup", typeof(PopupUIManager));
			Part(camera, "Panel-Shop", typeof(ShopUIManager));
			Part(camera, "Panel-UserInfoPopup", typeof(UIUserInfoPopupManager));
			Part(camera, "Panel-CarInfoPopup", typeof(UICarInfoPopupManager));
			Part(camera, "Panel-RealTimeNotification", typeof(UIRealTimeNotificationManager));
			Part(camera, "BGMPlayer", typeof(UIBGMPlayer));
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

		// the blank parts of an inspector list, named after the list (as many as the code reads)
		static GameObject[] Parts(GameObject parent, string name, int count)
		{
			return Enumerable.Range(0, count).Select(i => Part(parent, name + i)).ToArray();
		}

		static void Under(GameObject parent, params Component[] parts)
		{
			foreach (Component c in parts) c.transform.parent = parent.transform;
		}
	}
}
