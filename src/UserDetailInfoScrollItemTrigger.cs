/*
 * Forwards a tap on a list entry to the user info popup, which then loads the profile of the
 * stored player number.
 */
using UnityEngine;

public class UserDetailInfoScrollItemTrigger : MonoBehaviour
{
    [HideInInspector]public long playerNo;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OnUserClicked()
    {
        // A player number of 0 means no player is set, so the tap is ignored before any loading
        // indicator appears.
        if (playerNo == 0)
            return;

        LoadMenuManager.instance.ShowLoadingProgress();

        UIUserInfoPopupManager userInfoPopupManager = null;
        UIPanel pUserInfoPopup = GameObject.Find("Panel-UserInfoPopup").GetComponent<UIPanel>();
        if (userInfoPopupManager == null)
        {
            userInfoPopupManager = pUserInfoPopup.GetComponent<UIUserInfoPopupManager>();
        }
        userInfoPopupManager.RequestUserDetailInfo(playerNo);
    }
}
