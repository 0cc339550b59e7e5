/*
 * Rocks this object back and forth a quarter turn about X using iTween.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {
	
	// Use this for initialization
	void Start () {		
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
