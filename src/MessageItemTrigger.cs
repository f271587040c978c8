/*
 * Forwards a click on one message row to the shared MessageUIManager, playing the basic click
 * sound and passing this row's msgNo.
 */
using UnityEngine;

public class MessageItemTrigger : MonoBehaviour
{
	private static MessageUIManager msgUIManager;

	public int msgNo;
	
	void Start()
	{
		if (msgUIManager == null)
		{
			msgUIManager = GameObject.Find("Message(Clone)").GetComponent<MessageUIManager>();
		}
	}

	public void SelectMessage()
	{
		WrtSoundEffect.UISoundEffectPlayer.PlayClip(WrtSoundEffect.EffectName.BASIC);
		msgUIManager.SelectMessage(msgNo);
	}
}
