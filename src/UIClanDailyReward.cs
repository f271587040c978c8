/*
 * Shows a daily reward panel whose close button, OK button and back key all end in Close. Close
 * notifies the owning UIClanner when one is set, unhooks the back key and destroys the panel
 * object.
 */
using UnityEngine;
using System.Collections;

public class UIClanDailyReward : MonoBehaviour {
	
	/// <summary>
	/// Set to false on the first close or OK, so a second tap or back press can't run Close twice
	/// on an object that is being destroyed.
	/// </summary>
	bool enableClick;
	public Transform trPanel;
	
	public UIClanner clanner;
		
	void Start () {
		transform.Find("Panel").gameObject.SetActive(true);
		enableClick = true;
		
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
	}

	void Update () {
	}	
	
	IEnumerator ChangeCloseButton()
	{
		Close ();
		yield break;
	}
	
	public void Close() {
		if( clanner != null ) {
			clanner.OnDailyRewardClose ();
		}
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		Destroy(gameObject);	
	}
		
	void BackEvent () {
		OnClose();
	}
		
	public void OnClose() {
		if( enableClick == false ) {
			return;
		}
		enableClick = false;
		StartCoroutine( ChangeCloseButton() );
	}
	
	IEnumerator ChangeOkButton()
	{
		Close ();
		yield break;
	}
	
	public void OnOk() {
		if( enableClick == false ) {
			return;
		}
		enableClick = false;
		
		StartCoroutine( ChangeOkButton() );
	}
}
