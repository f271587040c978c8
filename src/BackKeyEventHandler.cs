using UnityEngine;

/// <summary>
/// The device back key (Escape): each screen adds its handler while it is open, and a press
/// calls them when the key is enabled (it is off during scene changes and races).
/// </summary>
public class BackKeyEventHandler : MonoBehaviour
{
	public delegate void OnBackKeyEvent();

	public static bool isEnableBackKey = true;

	private static BackKeyEventHandler m_instance = null;

	public OnBackKeyEvent onBackKeyEvent;

	public static BackKeyEventHandler instance
	{
		get { return m_instance; }
	}

	void Awake()
	{
		if (m_instance == null)
		{
			m_instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Update()
	{
		if (isEnableBackKey && onBackKeyEvent != null && Input.GetKeyDown(KeyCode.Escape))
			onBackKeyEvent();
	}
}
