/*
 * When this object collides with a collider tagged "Usable", it sends PickUpItem and
 * ActivateObject up that collider's hierarchy, passing itself as the picker.
 */
using UnityEngine;

public class PickUpItems : MonoBehaviour
{
   void OnCollisionEnter (Collision collision)
	{
		if(collision.collider.gameObject.tag == "Usable") 
		{
			collision.collider.SendMessageUpwards("PickUpItem", gameObject, SendMessageOptions.DontRequireReceiver );
			collision.collider.SendMessageUpwards("ActivateObject", SendMessageOptions.DontRequireReceiver );
		}
		
		// A Usable clone of the Pickup_M4 object also turns on autoFire in this object's
		// FPSPlayer.
		if(collision.collider.gameObject.name=="Pickup_M4(Clone)" && collision.collider.gameObject.tag == "Usable")
		{
			transform.GetComponent<FPSPlayer>().autoFire=true;
		}
	
	}
}
