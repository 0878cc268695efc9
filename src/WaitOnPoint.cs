/*
 * Trigger zone that logs the root object's name whenever a collider enters it, stays in it or
 * leaves it.
 */
using UnityEngine;

public class WaitOnPoint : MonoBehaviour
{
	public AI npcAi;
	void Start ()
	{
		
	}
	
	void Update ()
	{

	}
	
	
	
	void OnTriggerEnter (Collider other)
	{
		Debug.Log(other.transform.root.gameObject.name);
		Debug.Log("OnTrigger  Enter");
	}
	
	void OnTriggerExit (Collider other)
	{
		Debug.Log(other.transform.root.gameObject.name);
		Debug.Log("OnTrigger  Exit");
		
		// Any collider leaving the zone, whatever it is, zeroes the linked AI's pickNextDestDist.
		npcAi.pickNextDestDist = 0;
	}

	void OnTriggerStay (Collider other)
	{
		Debug.Log(other.transform.root.gameObject.name);
		Debug.Log("OnTrigger  Stay");
	}
}
