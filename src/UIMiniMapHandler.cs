using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HUD's mini-map (GameUIHandler.ui_object_MiniMap): the track's map sprite and one dot per car
/// (a copy of carDot, green for the player's car) that follows the car's ground position, scaled by
/// mapScale (map units per world unit); a car taken out of the race takes its dot with it.
/// </summary>
public class UIMiniMapHandler : MonoBehaviour
{
	public UISprite spriteMap;
	public GameObject carDot;
	public float mapScale = 1f;

	private Dictionary<Transform, Transform> dots = new Dictionary<Transform, Transform>();

	public void Initialise(int map)
	{
		spriteMap.spriteName = "minimap_" + map;
		carDot.SetActive(false);
	}

	public void LinkCarToMiniMap(int car, Transform tf, bool local)
	{
		GameObject dot = NGUITools.AddChild(gameObject, carDot);
		dot.name = "MiniMapCar" + car;
		dot.GetComponent<UISprite>().color = local ? Color.green : Color.white;
		dots[tf] = dot.transform;
	}

	void LateUpdate()
	{
		foreach (KeyValuePair<Transform, Transform> item in dots)
		{
			bool racing = item.Key != null && item.Key.gameObject.activeInHierarchy;
			item.Value.gameObject.SetActive(racing);
			if (racing)
				item.Value.localPosition = new Vector3(item.Key.position.x, item.Key.position.z, 0f) * mapScale;
		}
	}
}
