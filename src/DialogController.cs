/*
 * Base for modal dialogs: it holds the scene objects and labels of a message box with optional Yes
 * and No buttons, and empty virtual methods that subclasses fill in.
 */
using UnityEngine;

public class DialogController : MonoBehaviour {

	public enum ButtonEventType{
		No,
		Yes
	}
	public enum DialogType{
		TwoButton,
		OneButton,
		None
	}
	
	public GameObject selfGO;
	
	public GameObject noGO;
	public GameObject yesGO;
	public GameObject descGo;
	public GameObject bgGO;
	
	public UILabel noText;
	public UILabel yesText;
	public UILabel descText;
	public virtual void ShowMessage(string message){}
	public virtual void ShowMessage(string message,string yes){}
	public virtual void ShowMessage(string message,string yes,string no){}
	public virtual void TypeConvertTo(DialogType type){}
}
