/*
 * Recolors a toggle's child "Label" each time its value changes: activeColor when on,
 * ColorManager.color_3 when off. Awake registers Toggle on onChange, and it also runs in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Interaction/Toggled Label")]
public class UIToggleLabel : MonoBehaviour
{
	UIToggle toggle;
	Color activeColor = new Color(209/255.0f, 174/255.0f, 21/255.0f);
	Color deActiveColor = ColorManager.color_3;

	void Awake ()
	{
		toggle = GetComponent<UIToggle>();
		EventDelegate.Add(toggle.onChange, Toggle);
	}

	public void Toggle()
	{
		if(toggle.value)
		{
			toggle.transform.Find("Label").GetComponent<UILabel>().color = activeColor;
		}
		else
		{
			toggle.transform.Find("Label").GetComponent<UILabel>().color = deActiveColor;
		}
	}
}
