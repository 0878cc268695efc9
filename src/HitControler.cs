/*
 * Passes DeactiveObj on to the assigned HitAnalyser, hiding its panel.
 */
using UnityEngine;

public class HitControler : MonoBehaviour {
	public HitAnalyser hitAna;

	public void DeactiveObj(){
		hitAna.DeactiveObj ();
	}
}
