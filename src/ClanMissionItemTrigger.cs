/*
 * Passes a tap on a mission row to the shared mission screen with the mission number stored on
 * that row.
 */
using UnityEngine;

public class ClanMissionItemTrigger : MonoBehaviour
{
	private static UIClanMissionMain	uiClanMissionMain;

	public int itemNo;

	void Start ()
	{
		if( uiClanMissionMain == null )
		{
			uiClanMissionMain = GameObject.Find ("ClanMission(Clone)").GetComponent<UIClanMissionMain>();
		}
	}

	public void SelectItem ()
	{
		uiClanMissionMain.SelectMission(itemNo);
	}

}
