using UnityEngine;

/// <summary>
/// The player's driving input, on the HUD root "Hud/HUD_UI" (CarBaseLogic attaches it to car 0). The
/// car drives forward by itself; it steers while the HUD's Left or Right button (see UIUserInputs) or
/// an arrow key is held, brakes with the Brake button or the down key and fires nitro with the Nitro
/// button or the space key, from the start signal on (BaseGameLogic sends SetReady to the HUD); the
/// HUD shows the steering, nitro and brake in use.
/// </summary>
public class CarControllerUserInput : CarControllerLogic
{
	public int steerIndex;	// -1 left, 0 straight, 1 right: the HUD's steering buttons

	private GameUIHandler gameUIHandler;
	private bool ready = false;

	// Replaces CarControllerLogic.Awake: the HUD is not a car, CarBaseLogic hands itself over on attach.
	void Awake()
	{
		gameUIHandler = GetComponent<GameUIHandler>();
	}

	public void InitSteerIndex()
	{
		steerIndex = 0;
	}

	void SetReady()
	{
		ready = true;
	}

	void Update()
	{
		if (!ready)
			return;

		int steer = steerIndex;
		if (Input.GetKey(KeyCode.LeftArrow))
			steer = -1;
		else if (Input.GetKey(KeyCode.RightArrow))
			steer = 1;
		NitroKeydown = Input.GetKey(KeyCode.Space);
		bool brake = UI_controls_Break_down || Input.GetKey(KeyCode.DownArrow);

		outputSteering = steer;
		outputAccelerator = 1f;
		outputBreak = brake ? 1f : 0f;
		gameUIHandler.UpdateControlsUI(outputSteering, UI_controls_Nitro_down || NitroKeydown, brake);
	}
}
