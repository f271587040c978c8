/*
 * Holds one car's race setup: its identity, owner name, network view id, and the physics and
 * handling values a race uses. The full constructor copies level-based speed, accel, grip and
 * nitro values from a car level stat record, per-car values from a car record, and shared values
 * from DataManager's common car record. Each source is optional and skipped when null. Table
 * values are integers scaled so that multiplying by 0.01 gives the stored float.
 * NetworkGameManager builds one for each peer and then sets nvid and userName.
 */
using UnityEngine;
using tellalix.protocol;


public class RaceCarData  {
	
	public bool isLoaded = false;
	public bool isReadyToStart = false;

	#region CarInfo From Server & Table
	public GameObject carGO;
	public int carNo;
	public int carLv;
	public int id;
	#endregion
	
	#region Player & Match Info
	public string userName;
	#endregion
	
	#region Carinfo & DB To Car Setting
	/* From DB */ public int driverNo;
	/* From DB */ public int mechanicNo;
	public float gripP1;		// Level based grip factor for min. level car
	public float gripP2;		// Level based grip factor for med. level car
	public float gripP3;		// Level based grip factor for max. level car

	public float accelP1;		// Level based accel factor for min. level car
	public float accelP2;		// Level based accel factor for med. level car
	public float accelP3;		// Level based accel factor for max. level car

	public float speedP1;		// Level based speed factor for min. level car
	public float speedP2;		// Level based speed factor for med. level car
	public float speedP3;		// Level based speed factor for max. level car

	// Status of Nitro
	public float nitroCharge;
	public float nitroPower;
	public float nitroVol;
	public float nitroSpeed;

	public float balance;		// car body balance
	public float steer;			// steering sensitivity
	public float drag;
	public float angularDrag;
	public float mass;
	public Vector3 centerOfMass;

	// Penalty
	public float penaltyGrip;
	public float penaltyDynamicFriction;
	public float penaltyRainOffGrip;
	public float penaltyRainOffDynamicFriction;
	public float penaltyRainOnGrip;

	// Bake brake
	public float brakePower;


	#region Wheel Setting
	public float bounciness;
	public float staticFriction;

	public float staticFriction2;
	public float dynamicFriction2;

	/// <summary>
	/// With Unity's Maximum combine, contact friction takes the larger value of the two colliders.
	/// With Minimum, bounce takes the smaller bounciness.
	/// </summary>
	public PhysicMaterialCombine frictionCombine = PhysicMaterialCombine.Maximum;
	public PhysicMaterialCombine bounceCombine = PhysicMaterialCombine.Minimum;
	
	public float edgeRoadGrip;
	public float edgeRoadDynamicFriction2;



	public Vector3 dirctionFriction;
	public float penaltyOffroadSpeed3;

	#endregion
	#endregion
	
	#region Addition Info
	/// <summary>
	/// These match the full constructor's defaults; an aiNitroPercent of 100 leaves nitroVol
	/// unscaled.
	/// </summary>
	public int startNitroRate = 1;
	public int aiNitroPercent = 100;
	#endregion

	#region For Networking
	public NetworkViewID nvid;
	#endregion

	/// <summary>
	/// Sets only the car number and the flags. Every stat keeps its field default, zero for
	/// numbers, and userName stays null.
	/// </summary>
	public RaceCarData(int carTypeNo) {
		carNo = carTypeNo;
		isLoaded = false;
		isReadyToStart = false;
	}

	// carInfo는 Dict에서 꺼내진 내 차, 남의 차 모두에 대하여,
	// ghostInfo의 carNo, carLv만으로 꺼내진 ghostCar에 대하여도 등장 가능
	public RaceCarData(int carTypeNo, game_car_info carInfo = null, game_car_level_stat_info levelInfo = null, int driverNo = 0, int mechanicNo = 0, string username = "", int carLv = 1, int startNitroRate = 1, int aiNitroPercent = 100 ) {

		// Unlike the shorter constructor, userName defaults to an empty string, and nvid holds a
		// default NetworkViewID until the caller sets it.
		userName = username;
		isLoaded = false;
		isReadyToStart = false;
		
		carNo = carTypeNo;
		nvid = new NetworkViewID ();
		this.carLv = carLv;
		this.driverNo = driverNo;
		this.mechanicNo = mechanicNo;
		this.startNitroRate = startNitroRate;
		this.aiNitroPercent = aiNitroPercent;

		// 드라이버 카드나 차 레벨 변경이 일어나면, levelInfo만 새로운 포인터로 던지면 된다.
		// 카드나 차의 부가옵션이 추가적으로 생기면, carInfo가 새로운 포인터로 던져진다.
		if (levelInfo != null) {
			// Stat values are percent-style integers: a stored 120 becomes a factor of 1.2.
			this.speedP1 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_speed_01) * 0.01f;
			this.speedP2 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_speed_02) * 0.01f;
			this.speedP3 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_speed_03) * 0.01f;

			this.accelP1 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_accel_01) * 0.01f;
			this.accelP2 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_accel_02) * 0.01f;
			this.accelP3 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_accel_03) * 0.01f;

			this.gripP1 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_grip_01) * 0.01f;
			this.gripP2 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_grip_02) * 0.01f;
			this.gripP3 = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_level_grip_03) * 0.01f;
			// Applies two percent scalings: a nitro level of 150 with an aiNitroPercent of 80
			// gives 1.5 * 0.8 = 1.2.
			this.nitroVol = levelInfo.GetPropTable((short)game_car_level_stat_info_value_table.e_car_nitro_level) * 0.01f * aiNitroPercent * 0.01f;
		}
		
		// Without carInfo, steer, mass, nitro power, static friction, the penalties, nitro charge,
		// brake power and offroad speed all stay zero.
		if (carInfo != null) {
			this.steer = carInfo.GetPropTable((short)game_car_info_value_table.e_car_steer);
			this.mass = carInfo.GetPropTable((short)game_car_info_value_table.e_car_mass) * 0.01f;
			this.nitroPower = carInfo.GetPropTable((short)game_car_info_value_table.e_car_nitro_power) * 0.01f;

			// staticFriction comes from the car's own edge grip value, not from the common wheel
			// friction factor.
			this.staticFriction = carInfo.GetPropTable((short)game_car_info_value_table.e_edge_grip) * 0.01f;
	
			this.penaltyGrip = carInfo.GetPropTable((short)game_car_info_value_table.e_car_penalty_grip) * 0.01f;
			this.penaltyDynamicFriction = carInfo.GetPropTable((short)game_car_info_value_table.e_car_penalty_dynamic_friction) * 0.01f;
			this.penaltyRainOffGrip = carInfo.GetPropTable((short)game_car_info_value_table.e_car_penalty_rain_off_grip) * 0.01f;
			this.penaltyRainOffDynamicFriction = carInfo.GetPropTable((short)game_car_info_value_table.e_car_penalty_rain_off_dynamic_friction) * 0.01f;
			this.penaltyRainOnGrip = carInfo.GetPropTable((short)game_car_info_value_table.e_car_penalty_rain_on_grip) * 0.01f;

			// Scaled by 0.0001 instead of 0.01, so a stored 250 gives 0.025.
			this.nitroCharge = carInfo.GetPropTable((short)game_car_info_value_table.e_car_nitro_charge_spd) * 0.0001f;


			// Brake Power
			this.brakePower = carInfo.GetPropTable((short)game_car_info_value_table.e_brake_power) * 0.01f;

			this.penaltyOffroadSpeed3 = carInfo.GetPropTable((short)game_car_info_value_table.e_offroad_speed) * 0.01f;

		}

		// carCommonInfo 불변
		game_car_common_info commonInfo = DataManager.instance.carCommonInfo;
		// Read on every construction. When DataManager has no common info, drag, angular drag,
		// balance, nitro speed and the wheel values stay zero.
		if (commonInfo != null) {
			this.drag = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_rigidbody_drag) * 0.01f;
			this.angularDrag = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_rigidbody_angular_drag) * 0.01f;
			if (carInfo != null) {
				// Built only when both records exist. x comes from the common record, z from the
				// car record, and y is always 0, so values of 10 and -25 give (0.1, 0, -0.25).
				// Otherwise centerOfMass stays Vector3.zero.
				this.centerOfMass = new Vector3(
					commonInfo.GetPropTable((short)game_car_common_info_value_table.e_rigidbody_center_of_mass_respect_z) * 0.01f
					, 0f
					, carInfo.GetPropTable((short)game_car_info_value_table.e_car_mass_center_respect_z) * 0.01f);
			}

			this.nitroSpeed = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_nitro_speed_magnitude)  * 0.01f;
			this.balance = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_car_balance) * 0.01f;

			// ImpulseGrip Variables
			this.bounciness = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_wheel_bounciness) * 0.01f;
			this.staticFriction2 = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_wheel_static_friction_factor) * 0.01f;
			this.dynamicFriction2 = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_wheel_dynamic_friction_factor) * 0.01f;
			
			this.edgeRoadGrip = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_edge_road_grip) * 0.01f;
			this.edgeRoadDynamicFriction2 = commonInfo.GetPropTable((short)game_car_common_info_value_table.e_edge_road_dynamic_friction_factor) * 0.01f;
		}
	}
}
