/*
 * Static holder with no logic: an ordered list of tutorial names and GameObject slots for tutorial
 * inspectors and in-race tutorials.
 */
using UnityEngine;

public class TutorialSettingData
{
	/// <summary>
	/// Seven entries; tip 05 has two parts, _1 and _2, so from the fifth entry on the array index
	/// no longer matches the tip number.
	/// </summary>
	public static string[] tutorialName = new string[] { "mini_moto_racingmenu_MiniTips01", "mini_moto_racingmenu_MiniTips02", "mini_moto_racingmenu_MiniTips03", "mini_moto_racingmenu_MiniTips04", "mini_moto_racingmenu_MiniTips05_1", "mini_moto_racingmenu_MiniTips05_2", "mini_moto_racingmenu_MiniTips06"};
	public static GameObject grandprixTutorialInspector;
	public static GameObject singleRaceTutorialInspector;
	public static GameObject upgradeCarTutorialInspector;
	public static GameObject inRaceTutorial;
	public static GameObject inRaceTutorial2;
	public static GameObject selectTrackTutorialInspector;
	public static GameObject licenseTutorialInspector;
}
