/*
 * Completes the level through the scene's GameManager when any collider enters this trigger.
 */
using UnityEngine;

public class DestinationPoint : MonoBehaviour {

    void OnTriggerEnter() {
        GameObject.Find("GameManager").gameObject.transform.GetComponent<GameManager>().LevelComplete();
    }
}
