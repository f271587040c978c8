using UnityEngine;

/// <summary>
/// The label on the title screen that shows the client version and the server it talks to.
/// </summary>
public class BuildVersion : MonoBehaviour
{
	public void ShowVersion()
	{
		GetComponent<UILabel>().text = "Ver." + 72 + " " + BundleData.serverName;
	}
}
