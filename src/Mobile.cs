/*
 * Base behaviour with empty virtual Awake, Start and Reset hooks for subclasses.
 */
using UnityEngine;
public class Mobile : MonoBehaviour {
	
	protected virtual void Awake() {
		
	}
	
	protected virtual void Start() {
		
	}
	
	protected virtual void Reset() {
		
	}
}
