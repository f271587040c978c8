// Stand-in for NGUI's touch handling and controls: UICamera, UIButton, UIImageButton, UIButtonMessage,
// UIEventTrigger, UIEventListener, UIToggle (+ UIToggledObjects), UIProgressBar/UISlider, UIInput, UIPopupList, UILocalize.
// A tap is the OnClick message that NGUI sends to the touched object; each component reacts to it as NGUI's does.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> list = new List<UICamera>();

	public bool useTouch = true;
	public LayerMask eventReceiverMask = -1;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// the first enabled UI camera takes the touches
	static UICamera handler { get { list.RemoveAll(c => !c); return list.Count > 0 ? list[0] : null; } }

	// the camera of the last touch: there is one touch handler here
	public static Camera currentCamera { get { UICamera h = handler; return h != null ? h.GetComponent<Camera>() : null; } }

	/// <summary>
	/// Not called by the game: a touch as NGUI's ray would deliver it (the start program's tap). It reaches an
	/// active object whose collider is enabled while the touch handler (if any) takes touches, and sends it funcName.
	/// Returns whether it reached the object.
	/// </summary>
	public static bool Notify(GameObject go, string funcName, object obj)
	{
		UICamera h = handler;
		if (go == null || !go.activeInHierarchy || !NGUITools.Hit(go).enabled || (h != null && !h.useTouch)) return false;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	public GameObject tweenTarget;
	public Color hover, pressed;

	// a button takes touches while it and its collider are enabled
	public bool isEnabled
	{
		get { return enabled && NGUITools.Hit(gameObject).enabled; }
		set { NGUITools.Hit(gameObject).enabled = value; }
	}

	// onClick runs with current set to this button
	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIImageButton : MonoBehaviour
{
	public bool isEnabled
	{
		get { return NGUITools.Hit(gameObject).enabled; }
		set { NGUITools.Hit(gameObject).enabled = value; }
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	// a click sends functionName to the target (this object if none) with this object as the argument
	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void BoolDelegate(GameObject go, bool state);
	public BoolDelegate onPress;

	// a touch going down (true) or up (false) on this object
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go) { return go.AddMissingComponent<UIEventListener>(); }
}

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool on, begun;

	// before Start the value is the starting state; in a group, one that is on can't be switched off
	public bool value
	{
		get { return begun ? on : startsActive; }
		set { if (!begun) startsActive = value; else if (group == 0 || value) Set(value); }
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void Start() { on = !startsActive; begun = true; Set(startsActive); }
	void OnClick() { if (enabled) value = !value; }

	// switching one on switches the others of its group off; onChange runs with current set, unless
	// another toggle's onChange is running
	void Set(bool state)
	{
		if (!begun) { on = startsActive = state; return; }
		if (on == state) return;
		if (group != 0 && state)
		{
			list.RemoveAll(t => !t);
			foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.Set(false);
		}
		on = state;
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = null; }
	}
}

public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();
	public List<GameObject> deactivate = new List<GameObject>();

	void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, Toggle); }

	// the toggle's state shows the first list and hides the second
	void Toggle()
	{
		if (!enabled) return;
		bool val = UIToggle.current.value;
		foreach (GameObject go in activate) if (go != null) NGUITools.SetActive(go, val);
		foreach (GameObject go in deactivate) if (go != null) NGUITools.SetActive(go, !val);
	}
}

public class UIProgressBar : MonoBehaviour
{
	float val = 1f;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	// 0 to 1; a change runs onChange while the bar is active
	public float value
	{
		get { return val; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == val) return;
			val = v;
			if (enabled && gameObject.activeInHierarchy) EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	public static UIInput current;

	public OnValidate onValidate;
	public int characterLimit;
	public string savedAs;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public string defaultText { get; set; } = "";
	string text = "";

	public string value
	{
		get { return text; }
		set { text = value ?? ""; if (characterLimit > 0 && text.Length > characterLimit) text = text.Substring(0, characterLimit); }
	}

	void Start()
	{
		if (text == "" && !string.IsNullOrEmpty(savedAs) && PlayerPrefs.HasKey(savedAs)) value = PlayerPrefs.GetString(savedAs);
	}

	/// <summary>Typing at the end of the value: each character within the limit passes onValidate (0 drops it).</summary>
	public void Insert(string typed)
	{
		foreach (char ch in typed)
		{
			if (characterLimit > 0 && text.Length >= characterLimit) break;
			char c = onValidate != null ? onValidate(text, text.Length, ch) : ch;
			if (c != 0) text += c;
		}
	}

	/// <summary>The Enter key: onSubmit runs with current set, then the value is saved under savedAs.</summary>
	public void Submit()
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onSubmit); }
			finally { current = null; }
		}
		if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, text);
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value { get; set; }
}

// the key of the label's text; the game's Localization fills the labels itself
public class UILocalize : MonoBehaviour
{
	public string key;
}
