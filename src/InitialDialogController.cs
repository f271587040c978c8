/*
 * Implements the dialog base for the startup screen. Each ShowMessage overload picks a layout from
 * how many button captions it gets, then sets the labels. A click hides the whole dialog and then
 * passes Yes or No to the listener given through SetListener.
 */
using UnityEngine;

public class InitialDialogController : DialogController {

	private IInitialDialogController listener;
	
	public override void ShowMessage(string message)
	{
		TypeConvertTo(DialogType.None);
		descText.text = message;
	}
	public override void ShowMessage(string message,string yes)
	{
		TypeConvertTo(DialogType.OneButton);
		descText.text = message;
		yesText.text = yes;
	}
	public override void ShowMessage(string message,string yes,string no)
	{
		TypeConvertTo(DialogType.TwoButton);
		descText.text = message;
		yesText.text = yes;
		noText.text = no;
	}
	public override void TypeConvertTo(DialogController.DialogType type)
	{
		descGo.SetActive(true);
		bgGO.SetActive(true);
		
		switch(type){
			case DialogType.None:
				yesGO.SetActive(false);	
				noGO.SetActive(false);	
				break;
			case DialogType.OneButton:
				// A single Yes button is centred; with two buttons they sit 140 units to either
				// side of the centre.
				yesGO.transform.localPosition = new Vector3(0,-90,0);
				yesGO.SetActive(true);	
				noGO.SetActive(false);	
				break;
			case DialogType.TwoButton:
				yesGO.transform.localPosition = new Vector3(140,-90,0);
				noGO.transform.localPosition = new Vector3(-140,-90,0);
				yesGO.SetActive(true);	
				noGO.SetActive(true);	
				break;
		}
	}
	public void SetListener(IInitialDialogController l){
		listener = l;
	}

	/// <summary>
	/// The dialog hides even when no listener is set, so a click always closes it.
	/// </summary>
	public void OnClick(ButtonEventType type){
		descGo.SetActive(false);	
		bgGO.SetActive(false);	
		yesGO.SetActive(false);	
		noGO.SetActive(false);	
		
		if (listener == null)
			return;
		
		switch(type){
			case ButtonEventType.Yes:
				listener.OnTouchYes();
				break;
			case ButtonEventType.No:
				listener.OnTouchNo();
				break;
		}
	}

	/// <summary>
	/// Clears Unity's asset bundle cache, then reloads the Initial scene.
	/// </summary>
	public void OnClearAsset()
	{
		Caching.CleanCache();
		
		Application.LoadLevel( "Initial" );
	}
}
