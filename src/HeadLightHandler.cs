/*
 * Keeps these lights only on the listed track numbers and destroys them elsewhere; with no race
 * data they stay. The scale still doubles, because Destroy takes effect later.
 */
using UnityEngine;

/// <summary>
/// 汽车灯光处理控制器
/// </summary>
public class HeadLightHandler : MonoBehaviour
{

	// Use this for initialization
	void Start () 
	{
		if(RaceManager.instance.raceData != null)
		{
			switch(RaceManager.instance.raceData.trackNo)
			{
			case 902:
			case 903:
			case 904:
			case 905:
			case 906:
			case 907:
			case 912:
			case 916:
			case 917:
			case 918:
			case 925:
			case 927:
			case 929:
			case 931:
			case 933:
			case 935:
			case 937:
				break;
			default:
				Destroy(gameObject);
				break;
			} 
		}

		transform.localScale *= 2;
	}
}
