using UnityEngine;

public class UIClanAniEventReceiver : MonoBehaviour {

	public void OnAniEnd()
	{
		////////////////////// 애니메이션 끝나면 배경 클릭 enable///////////////
		transform.parent.Find("BG/Tint").GetComponent<BoxCollider>().enabled=true;
	}
}
