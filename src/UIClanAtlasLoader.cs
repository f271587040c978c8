/*
 * Keeps one persistent loader that puts the clan atlas texture from the "UIAtlasTexture" bundle
 * onto a UIAtlas material, and can free it again. Callers run LoadAtlas as a coroutine on the
 * shared instance, and it calls the completion callback only after the texture is assigned.
 */
using UnityEngine;
using System.Collections;

public class UIClanAtlasLoader : MonoBehaviour {
	public delegate void OnComplete();
	
	static UIClanAtlasLoader m_instance;
	
	public static UIClanAtlasLoader instance {
		get { return m_instance; }
	}
	
	/// <summary>
	/// The first instance becomes the shared one and survives scene loads. Any later copy destroys
	/// its own GameObject.
	/// </summary>
	void Awake() {
		if (null == m_instance) {
			m_instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}
	
	public IEnumerator LoadAtlas(OnComplete onComplete, UIAtlas atlas) {
		yield return StartCoroutine(LoadAtlasTexture(atlas ));
		onComplete();
	}
	
	public void UnloadAtlas(UIAtlas atlas) {
		// The texture is released before the material reference is cleared, so a later LoadAtlas
		// has to assign it again.
		Resources.UnloadAsset(atlas.spriteMaterial.mainTexture);
		atlas.spriteMaterial.mainTexture = null;
	}
	
	IEnumerator LoadAtlasTexture(UIAtlas atlas) {
		string atlasName = "UIClanAtlas";
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", atlasName, (texture) => { atlas.spriteMaterial.mainTexture = texture; } ));
	}
	

}
