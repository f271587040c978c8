using UnityEngine;

/// <summary>
/// The developers' test bed on the title screen: while it is shown the race shows its debug values.
/// </summary>
public class TestBed : MonoBehaviour
{
	private static TestBed m_instance = null;

	public GameObject screen;

	public static TestBed instance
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

	public void ShowTestBedScreen()
	{
		GameSettings.instance.testBedLaunched = true;
		NGUITools.SetActive(screen, true);
	}

	public void HideTestBedScreen()
	{
		GameSettings.instance.testBedLaunched = false;
		NGUITools.SetActive(screen, false);
	}
}
