/*
 * Sends its click, tagged Yes or No, to the dialog; does nothing without one.
 */
using UnityEngine;

public class InitialButtonEventThrower : MonoBehaviour {
	public DialogController.ButtonEventType type;
	public InitialDialogController listener;
	
	public void OnClick(){
		if(listener == null){
			return;
		}
			
		listener.OnClick(type);
	}
}
