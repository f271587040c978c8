/*
 * Turns lap-marker trigger hits into a progress count used for ranking and respawn. hitTrigger
 * updates the count first. Then, if Initialise has found the parent CarBaseLogic, it sets the
 * respawn point to the marker just hit and reports "carId;totalMarks".
 */
using UnityEngine;


/// <summary>
/// 计算汽车有多少次转过了，终点之后再次到达终点
/// </summary>
public class CarLapCounterHandler : MonoBehaviour
{
	bool hasPassedFirstMarker = false;
	bool movingForward = true;
	
	CarBaseLogic carBaseLogic;
	int markUp_com;
	int highestLap_com;
	int totalMarks_com;
	int lastMarkerPassed_com;
	
	public void Initialise()
	{
		carBaseLogic = transform.parent.GetComponent<CarBaseLogic>();
	}
	
	public void hitTrigger (int markerHit)
	{
		UpdateLapCount ( markerHit);

		if(carBaseLogic)
		{
	        //分配复活点
	        carBaseLogic.SetRespawnPoint(RaceManager.instance.raceData.lapMarkerTransforms[lastMarkerPassed_com]);

	        //以 carId;totalMarks 为记录格式
	        string carId_totalMarks = string.Concat(carBaseLogic.GetCarID(), ";", totalMarks_com);

	        //记录这段路程
	        carBaseLogic.SetCarRaceProgress(carId_totalMarks);
		}
	}

    public void hitAutoAcceleratorTrigger(float accel, float accelTime, Vector3 right)
	{
		if(carBaseLogic)
		{
			carBaseLogic.SetAutoAccelerator(accel, accelTime, right);
		}
	}

	void UpdateLapCount(int thisMarker)
	{
		//如果车经过第一个marker（一圈经过的“感应点”）
		if(hasPassedFirstMarker)
		{
			int prevMarker = lastMarkerPassed_com;
		
			// Hitting the last marker right after marker 0 means the line was crossed backwards.
			// While movingForward is false, hits add nothing until marker 0 is reached from the
			// last marker, which restores movingForward without counting a lap.
			if(thisMarker + 1 == RaceManager.instance.raceData.lapMarkerTransforms.Length && prevMarker == 0)
			{ 
				// Driving the wrong way around so set movingForward to false;
				movingForward = false;
			}
			else if(thisMarker == 0)
			{
				if(prevMarker + 1 == RaceManager.instance.raceData.lapMarkerTransforms.Length)
				{ 
					if(movingForward)
                    {
						markUp_com++;
                        highestLap_com++;
                    }
					movingForward = true;
					RecalculateTotal(thisMarker);
				}
				else if(prevMarker == 1)
				{ 
					// has been reversing so set movingForward to false
					movingForward = false;
				}
			}
			else if (thisMarker > prevMarker && movingForward)
			{
				RecalculateTotal(thisMarker);
				movingForward = true;
			}
		}
		
		// Counting starts only once one of markers 0 to 3 has been hit.
		if(thisMarker >= 0 && thisMarker < 4)
		{
			hasPassedFirstMarker = true;
		}
		lastMarkerPassed_com = thisMarker;
	}

	
	void RecalculateTotal(int thisMarker)
	{
		if(lastMarkerPassed_com != RaceManager.instance.raceData.lapMarkerTransforms.Length - 1)
		{
			// Uses the marker held before this hit. With 10 markers, highestLap 1, markUp 1 and a
			// previous marker of 3, the total is 1×9 + 3 + 1 = 13. Crossing from marker 9 takes
			// the else branch instead: 9 + 1 = 10.
			totalMarks_com = highestLap_com * (RaceManager.instance.raceData.lapMarkerTransforms.Length - 1) + lastMarkerPassed_com + markUp_com;
		}
		else
		{
			totalMarks_com = highestLap_com * (RaceManager.instance.raceData.lapMarkerTransforms.Length - 1) + markUp_com;
		}
	}
}
