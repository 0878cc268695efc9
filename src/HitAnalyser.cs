/*
 * Shows a hit name and score on a panel that is hidden whenever this component is enabled. The
 * score defaults to 25.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitAnalyser : MonoBehaviour {
	public GameObject Obj;
	public Text hitPointName;
	public Text scoreValue;

	void OnEnable () {
		Obj.SetActive (false);	
	}

	public void OnSetHit(string HitPoint, int score = 25){
		hitPointName.text = HitPoint;
		scoreValue.text = score.ToString ();
		Obj.SetActive (true);	
	}
	public void DeactiveObj(){
		
		Obj.SetActive (false);	
	}
}
