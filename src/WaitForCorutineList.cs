using System;
using System.Collections;

/// <summary>
/// Runs a coroutine and then an action, as one coroutine to hand to StartCoroutine.
/// </summary>
public class WaitForCorutineList
{
	public IEnumerator SetDoFunc(IEnumerator routine, Action onDone)
	{
		yield return routine;
		onDone();
	}
}
