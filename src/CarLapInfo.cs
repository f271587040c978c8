using System;
using MTCryptDataType;

/// <summary>
/// One car's progress in the race order. BaseGameLogic keeps one per car and sorts them after every
/// lap marker: the car that has passed more markers is ahead; equal progress keeps the order the cars
/// already had.
/// </summary>
public class CarLapInfo : IComparable
{
	public int carNo;
	public int index;	// place after the last sort, 0 = leading
	public MTInt markersPassed = new MTInt(0);

	public CarLapInfo()
	{
		markersPassed.SetCryptKey((uint)UnityEngine.Random.Range(int.MinValue, int.MaxValue));
	}

	/// <summary>
	/// A lap is one pass of every marker (CarLapCounterHandler counts markers per lap); before the first
	/// marker (-1) no lap is done.
	/// </summary>
	public int NumLapsCompleted()
	{
		return markersPassed._PlainValue / RaceManager.instance.raceData.lapMarkerTransforms.Length;
	}

	public int CompareTo(object obj)
	{
		CarLapInfo other = (CarLapInfo)obj;
		int byMarkers = other.markersPassed._PlainValue.CompareTo(markersPassed._PlainValue);
		return byMarkers != 0 ? byMarkers : index.CompareTo(other.index);
	}
}
