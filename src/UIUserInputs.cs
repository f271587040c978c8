using UnityEngine;

/// <summary>
/// The HUD's driving controls (GameUIHandler.ui_object_Inputs). NGUI sends OnPress(true) and
/// OnPress(false) to the touched button: Left and Right steer while held (on the arrows, or on the two
/// halves of the wheel in the WHEEL scheme), Nitro fires nitro and Brake brakes while held; they set
/// the state of the player's CarControllerUserInput on the HUD root. The wheel turns with the steering;
/// flip moves the steering to the right-hand side and the pedals to the left. It also counts the nitros
/// the player holds.
/// </summary>
public class UIUserInputs : MonoBehaviour
{
	public GameObject Wheel;
	public GameObject Left;
	public GameObject Right;
	public GameObject Nitro;
	public GameObject Brake;
	public UILabel labelNitros;

	private CarControllerUserInput control;
	private bool flipped = false;
	private int nitros = 0;
	private int maxNitros = 0;

	public void Initialise()
	{
		control = transform.root.GetComponent<CarControllerUserInput>();
		foreach (GameObject button in new GameObject[] { Left, Right, Nitro, Brake })
			UIEventListener.Get(button).onPress = OnButtonPress;

		SetControlScheme();
		SetFlip(GameSettings.instance.flip);
	}

	void OnButtonPress(GameObject button, bool pressed)
	{
		if (button == Nitro)
			control.UI_controls_Nitro_down = pressed;
		else if (button == Brake)
			control.UI_controls_Break_down = pressed;
		else
		{
			int steer = button == Left ? -1 : 1;
			if (pressed)
				control.steerIndex = steer;
			else if (control.steerIndex == steer)
				control.InitSteerIndex();
		}
	}

	public void SetControlScheme()
	{
		Wheel.SetActive(GameSettings.instance.controlMode == GameSettings.ControlMode.WHEEL);
	}

	public void UpdateControls(float steeringPosition, bool nitroDown, bool breakDown)
	{
		Wheel.transform.localEulerAngles = new Vector3(0f, 0f, steeringPosition * -180f);
		Nitro.GetComponent<UISprite>().color = nitroDown ? Color.gray : Color.white;
		Brake.GetComponent<UISprite>().color = breakDown ? Color.gray : Color.white;
	}

	public void SetFlip(bool flip)
	{
		if (flip == flipped)
			return;
		flipped = flip;

		// Mirrors the controls across the screen's middle; Left and Right then change places again so
		// Left stays the left one.
		foreach (GameObject go in new GameObject[] { Wheel, Left, Right, Nitro, Brake })
		{
			Vector3 pos = go.transform.localPosition;
			pos.x = -pos.x;
			go.transform.localPosition = pos;
		}
		Vector3 leftPos = Left.transform.localPosition;
		Left.transform.localPosition = Right.transform.localPosition;
		Right.transform.localPosition = leftPos;
	}

	// the race is over: the controls let go and hide
	public void Disable()
	{
		control.InitSteerIndex();
		control.UI_controls_Nitro_down = false;
		control.UI_controls_Break_down = false;
		gameObject.SetActive(false);
	}

	public void FireNitro()
	{
		if (nitros > 0)
			SetAvailableNitros(nitros - 1);
	}

	public void AddNitro()
	{
		SetAvailableNitros(nitros + 1);
	}

	// a count above the maximum (once one is set) is cut to it
	public void SetAvailableNitros(int nitros)
	{
		this.nitros = maxNitros > 0 ? Mathf.Min(nitros, maxNitros) : nitros;
		labelNitros.text = this.nitros + "/" + maxNitros;
	}

	public void SetMaxNitros(int maxNitros)
	{
		this.maxNitros = maxNitros;
		SetAvailableNitros(nitros);
	}
}
