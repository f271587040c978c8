using UnityEngine;

/// <summary>
/// A car icon in a list row. The list fills in the car and its level; a tap on the icon opens the
/// car detail popup for them.
/// </summary>
public class CarDetailInfoScrollItemTrigger : MonoBehaviour
{
    [HideInInspector]public short carNo;
    [HideInInspector]public short carLv;
    [HideInInspector]public UICarInfoPopupManager.infoType type = UICarInfoPopupManager.infoType.DEFAULT;

    /// <summary>
    /// carNo 0 means the row has no car (an empty slot), so the tap is ignored.
    /// </summary>
    public void OnCarIconClicked()
    {
        if (carNo == 0)
            return;

        // Throws if no object named "Panel-CarInfoPopup" exists in the scene.
        UIPanel pCarInfoPopup = GameObject.Find("Panel-CarInfoPopup").GetComponent<UIPanel>();
        pCarInfoPopup.GetComponent<UICarInfoPopupManager>().OpenCarDetailInfoPopup(carNo, carLv, type);
    }
}
