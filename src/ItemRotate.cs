/*
 * While rotate is set, spins around its up axis at rotationSpeed degrees per second.
 */
using UnityEngine;

public class ItemRotate : MonoBehaviour {
	public bool rotate;
	public int rotationSpeed = 50;

	void Update()
	{
		if(rotate)
		{
			transform.Rotate (Vector3.up * Time.deltaTime * rotationSpeed);
		}
	}
}
