using UnityEngine;

/// <summary>
/// Put on a help icon: a tap opens the menu's help popup on the topic this icon is set to.
/// </summary>
public class HelpIconEventThrow : MonoBehaviour
{
	public UIHelp.HELP_TITLE helpTitle;

	/// <summary>
	/// Places the icon 30 units past the right end of a centred title label, on the same line.
	/// For example, a label at x 0 and 200 wide puts the icon at x 130.
	/// </summary>
	public void RefreshIconPosition(UILabel label)
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(label.transform.localPosition.x + label.width * 0.5f + 30f, pos.y, pos.z);
	}

	public void OnClick()
	{
		GameObject.Find("UI Root").GetComponent<MainMenuManager>().uiHelp.Show(helpTitle);
	}
}
