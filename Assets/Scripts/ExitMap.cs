/*
 * Asks LevelManager to run flipcar with false whenever the object named CrashDetector leaves this
 * trigger.
 */
using UnityEngine;

public class ExitMap : MonoBehaviour {

	void OnTriggerExit(Collider col){
			if(col.gameObject.name == "CrashDetector")
			{
				Debug.Log("The car is out the map");
				GameObject.Find("LevelManager").SendMessage("flipcar", false);
			}
	}
}
