using UnityEngine;

/// <summary>
/// The first scene: it loads the title scene ("Initial") and stays on screen over it until the
/// title scene has loaded and calls DestroySplash.
/// </summary>
public class SplashSceneController : MonoBehaviour
{
	private static SplashSceneController m_instance = null;

	public static SplashSceneController instance
	{
		get { return m_instance; }
	}

	void Awake()
	{
		m_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		Application.LoadLevel("Initial");
	}

	public void DestroySplash()
	{
		m_instance = null;
		Destroy(gameObject);
	}
}
