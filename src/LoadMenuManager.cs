/*
 * Swaps one NGUI menu for another loaded from an asset bundle, and blocks input while it does.
 * LoadUI raises the loading panel to depth 500, turns off the back key, loads the prefab, lifts
 * the old menu's panels by 50 and adds the new menu under the camera. DestroyBeforeMenu must be
 * called afterwards. It removes or restores the old menu, drops the cover panel to -12 and turns
 * the back key back on. Only the first instance's Start sets the static instance and finds the
 * scene objects by path.
 */
using UnityEngine;
using System.Collections;

public class LoadMenuManager : MonoBehaviour {

	public static LoadMenuManager instance;

	GameObject goCamera;		// Camera
	GameObject goBeforeMenu;	// 사라질 메뉴
	GameObject goAfterMenu;		// 새로운 메뉴
	UIAtlas atBeforeAtlas;
	UIAtlas atBeforeAtlas2;
	GameObject disableScreen;	// 로딩 중엔 터치를 막기 위한 스크린 박스
	GameObject disableScreen_dark;	// 로딩 중엔 터치를 막기 위한 스크린 박스에 다크 처리
	/// <summary>
	/// When false, DestroyBeforeMenu keeps the old menu and takes back the +50 depth shift instead
	/// of destroying it.
	/// </summary>
	bool m_needDestroy = true; // before menu 를 destroy 할지.

	void Start() {
		// A later instance leaves its scene references null, so only the stored instance can be
		// used.
		if(instance == null) {
			instance = this;

			goCamera = GameObject.Find("UI Root/Camera").gameObject;
			disableScreen = GameObject.Find("UI Root/Camera/Panel-Menu_loading").gameObject;
			disableScreen_dark = disableScreen.transform.Find("Sprite_bg_dark").gameObject;

		}
	}
	// Update is called once per frame
	void Update () {

	}
	
	public void ShowLoadingProgress() {
		BackKeyEventHandler.isEnableBackKey = false;

		disableScreen.GetComponent<UIPanel>().depth = 500;
	}

	public void ShowDarkLoadingProgress() {
		BackKeyEventHandler.isEnableBackKey = false;
		
		disableScreen.GetComponent<UIPanel>().depth = 500;
		
		disableScreen_dark.SetActive(true);
	}
	
	public IEnumerator LoadUI(string bundleName, string assetName, GameObject currnetMenu, UIAtlas currentAtlas, UIAtlas currentAtlas2 = null, bool needDestroy = true, System.Action<GameObject> newGo = null) {
		atBeforeAtlas = currentAtlas;
		atBeforeAtlas2 = currentAtlas2;
		goBeforeMenu = currnetMenu;
		m_needDestroy = needDestroy;

		ShowLoadingProgress();

		yield return StartCoroutine(AssetBundleManager.instance.LoadPrefab<GameObject>(bundleName, assetName, ( GameObject result ) => {
			goAfterMenu = result;
		}));

		if (goAfterMenu != null) {
			// DestroyBeforeMenu's keep branch subtracts the same 50, so the old menu ends at its
			// original depths.
			ChangePanelsDepth (goBeforeMenu, 50);
			if (newGo != null) {
				newGo(NGUITools.AddChild(goCamera, goAfterMenu));
			} else {
				NGUITools.AddChild(goCamera, goAfterMenu);
			}
		}

	}

	void ChangePanelsDepth(GameObject target, int delta) {
		UIPanel[] panels = target.transform.GetComponentsInChildren<UIPanel>(true);
		for (int i = 0; i < panels.Length; ++i)
			panels [i].depth += delta;
	}
	
	public void DestroyBeforeMenu(string curAtlasName) {
		if (goBeforeMenu != null) {
			if (m_needDestroy) {
				NGUITools.Destroy (goBeforeMenu);
				disableScreen.GetComponent<UIPanel> ().depth = -12;
		
				goBeforeMenu = null;
				goAfterMenu = null;

				// Textures are unloaded only when the old atlas differs from the one still in use.
				// The second atlas is checked only inside this test, so a shared first atlas keeps
				// both loaded.
				if (atBeforeAtlas != null && atBeforeAtlas.name != curAtlasName) {
					Resources.UnloadAsset (atBeforeAtlas.spriteMaterial.mainTexture);
					atBeforeAtlas.spriteMaterial.mainTexture = null;
					if (atBeforeAtlas2 != null) {
						Resources.UnloadAsset (atBeforeAtlas2.spriteMaterial.mainTexture);
						atBeforeAtlas2.spriteMaterial.mainTexture = null;
					}
				}
			} else {
				disableScreen.GetComponent<UIPanel> ().depth = -12;
				// Takes back the +50 from LoadUI, so a kept menu returns to its original depths.
				ChangePanelsDepth (goBeforeMenu, -50);
				goBeforeMenu = null;
				goAfterMenu = null;
			}
		} else {
			disableScreen.GetComponent<UIPanel> ().depth = -12;
		}

		disableScreen_dark.SetActive(false);
		
		BackKeyEventHandler.isEnableBackKey = true;
	}
}
