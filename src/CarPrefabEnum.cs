/*
 * Groups the car sound choices as nested enums: engine sounds, skid sounds by surface, and crash
 * or bump sounds.
 */
using UnityEngine;

public class CarPrefabEnum {
	public enum EngineSound
	{
		Buggy, 
		Bus, 
		FourWD, 
		Muscle, 
		Racer, 
		Trike, 
		Van, 
		Foo,
		sleigh,
	}
	
	public enum SkidSound
	{
		Bitumen01 = 0,
		Bitumen02,
		Break01,
		Break02,
		Gravel01, 
		GravelLoop01, 
		GravelLoop02, 
	}
	
	public enum CrashSound
	{
		Bump01 = 0,
		Bump02,
		Bump03,
		Crash01,
		Crash02,
		Crash03, 
		EnvirBump,
	}
}
