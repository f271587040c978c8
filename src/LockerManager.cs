using UnityEngine;

public class LockerManager : MonoBehaviour {

	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartLockerMove() {
		gameObject.GetComponent<TweenRotation>().ResetToBeginning();
		gameObject.GetComponent<TweenRotation>().PlayForward();
	}



}
