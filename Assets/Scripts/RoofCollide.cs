using UnityEngine;

public class RoofCollide : MonoBehaviour {
	
	bool _timerStarted;
	float _timer;
	int _grounds;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateTimer();
	}

	/// <summary>
	/// Time accumulates only while the roof touches "Sol" or "SolCour"; once past 2 s, "flipcar" is
	/// sent every frame.
	/// </summary>
	void UpdateTimer()
	{
		if (_timerStarted)
		{
			_timer += Time.deltaTime;
		}
		if(_timer > 2f)
		{
			GameObject.Find("LevelManager").SendMessage("flipcar", false);
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.name == "Sol" || col.name == "SolCour")
		{
			_grounds++;
			_timerStarted = true;
			
		}
	}
	
	void OnTriggerStay(Collider col)
	{
	}
	
	void OnTriggerExit(Collider col)
	{
		
		Debug.Log("EXIT:" + col.name);
		if((col.name == "Sol" || col.name == "SolCour") && --_grounds == 0)
		{
			// Leaving the last ground it touched resets the count.
			_timerStarted = false;
			_timer = 0;
		}
	}
}
