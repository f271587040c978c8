namespace tellalix.protocol
{
	/// <summary>
	/// Keys of game_car_info's physics values (hundredths, except the nitro charge speed).
	/// </summary>
	public enum game_car_info_value_table
	{
		e_brake_power = prop.break_power,
		e_car_mass = prop.mass,
		e_car_mass_center_respect_z = prop.com_z,
		e_car_nitro_charge_spd = prop.nitro_charge,
		e_car_nitro_power = prop.nitro_pow,
		e_car_penalty_dynamic_friction = prop.offroad_dynamic_friction2,
		e_car_penalty_grip = prop.offroad_grip,
		e_car_penalty_rain_off_dynamic_friction = prop.offroad_rain_dynamic_friction2,
		e_car_penalty_rain_off_grip = prop.offroad_rain_grip,
		e_car_penalty_rain_on_grip = prop.onroad_rain_grip,
		e_car_steer = prop.steer,
		e_edge_grip = prop.static_friction,
		e_offroad_speed = prop.offroad_penalty,
	}

	/// <summary>
	/// Keys of the physics values common to every car.
	/// </summary>
	public enum game_car_common_info_value_table
	{
		e_car_balance = prop.balance,
		e_edge_road_dynamic_friction_factor = prop.edgeroad_dynamic_friction2,
		e_edge_road_grip = prop.edgeroad_grip,
		e_nitro_speed_magnitude = prop.nitro_speed,
		e_rigidbody_angular_drag = prop.angular_drag,
		e_rigidbody_center_of_mass_respect_z = prop.com_z,
		e_rigidbody_drag = prop.drag,
		e_wheel_bounciness = prop.bounciness,
		e_wheel_dynamic_friction_factor = prop.dynamic_friction2,
		e_wheel_static_friction_factor = prop.static_friction2,
	}

	/// <summary>
	/// Keys of game_car_level_stat_info: speed, acceleration and grip at three points, and nitro.
	/// </summary>
	public enum game_car_level_stat_info_value_table
	{
		e_car_level_accel_01 = prop.accel1,
		e_car_level_accel_02 = prop.accel2,
		e_car_level_accel_03 = prop.accel3,
		e_car_level_grip_01 = prop.grip1,
		e_car_level_grip_02 = prop.grip2,
		e_car_level_grip_03 = prop.grip3,
		e_car_level_speed_01 = prop.speed1,
		e_car_level_speed_02 = prop.speed2,
		e_car_level_speed_03 = prop.speed3,
		e_car_nitro_level = prop.nitro,
	}

	/// <summary>
	/// Keys of game_track_info.
	/// </summary>
	public enum game_track_info_key
	{
		GTI_level_key = prop.difficulty_no,
		GTI_no_key = prop.track_no,
		GTI_weather_key = prop.weather,
	}

	/// <summary>
	/// Key of game_track_info: the road (RoadConditionIndex).
	/// </summary>
	public enum game_track_info_value_table
	{
		e_road_type = prop.road,
	}

	/// <summary>
	/// Keys of game_track_pool_info.
	/// </summary>
	public enum game_track_pool_info_key
	{
		GTP_ai_lap_key = prop.lap,
		GTP_obstacle_key = prop.hurdle,
	}

	/// <summary>
	/// Keys of the message box requests' player_request_info.
	/// </summary>
	public enum player_request_info_value_table
	{
		e_cur_lang = prop.lang_no,
		e_message_no = prop.message_no,
	}

	/// <summary>
	/// Key of the message box answers' player_answer_info: the action that reading a message triggers.
	/// </summary>
	public enum player_answer_info_value_table
	{
		e_action_id = 25025,
	}

	/// <summary>
	/// Key of player_message_box_info: whether the message carries a reward.
	/// </summary>
	public enum player_message_box_info_value_table
	{
		e_reward_flag = 25026,
	}

	/// <summary>
	/// Value of player_message_box_info's e_reward_flag for a message with a reward.
	/// </summary>
	public enum player_message_box_info_value_table_reward_flag_enum
	{
		REWARD = 1,
	}
}
