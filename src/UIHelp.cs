using UnityEngine;

/// <summary>
/// The help popup of the menu scene (Camera/Panel-HelpPopup): it shows the title and text of one
/// help topic until its close button or the back key closes it. isShowTip tells the screens below
/// that the back key belongs to the popup.
/// </summary>
public class UIHelp : MonoBehaviour
{
	public enum HELP_TITLE
	{
		GASOLINE_CHARGE,
		CLAN_MISSION,
		CUP_MAIN,
		CUP_DETAIL,
		CLAN_START,
	}

	public Transform trPanel;
	public UILabel labelTitle;
	public UILabel labelDesc;

	public bool isShowTip = false;

	/// <summary>
	/// The texts are the language keys HELP_TITLE_ and HELP_DESC_ followed by the topic's name.
	/// </summary>
	public void Show(HELP_TITLE title)
	{
		labelTitle.text = Localization.Localize("HELP_TITLE_" + title);
		labelDesc.text = Localization.Localize("HELP_DESC_" + title);
		trPanel.gameObject.SetActive(true);

		if (isShowTip == false)
		{
			isShowTip = true;
			BackKeyEventHandler.instance.onBackKeyEvent += OnClose;
		}
	}

	public void OnClose()
	{
		if (isShowTip == false)
			return;
		isShowTip = false;

		BackKeyEventHandler.instance.onBackKeyEvent -= OnClose;
		trPanel.gameObject.SetActive(false);
	}
}
