/*
 * Toggles a fixed set of objects by attach state: with _showOnAttach true they are hidden at awake
 * and after detaching and shown while attached, and false inverts this. SetActiveRecursively also
 * applies to each object's children.
 */
using UnityEngine;

internal class ShowHideObjectsAttachModifier: AttachModifier {
	[SerializeField]
	private bool _showOnAttach = false;
	
	[SerializeField]
	private GameObject[] _objects = new GameObject[0];
	
	public override void OnAwake(Attachable attachable) {
		foreach (GameObject gameObject in _objects) {
			gameObject.SetActiveRecursively(!_showOnAttach);
		}
	}
	
	public override void Modify(Attachable attachable, Attacher attacher) {
		foreach (GameObject gameObject in _objects) {
			gameObject.SetActiveRecursively(_showOnAttach);
		}
	}
	
	public override void ModifyUpdate(Attachable attachable, Attacher attacher) {
		
	}
	
	public override void ModifyEnd(Attachable attachable, Attacher attacher) {
		foreach (GameObject gameObject in _objects) {
			gameObject.SetActiveRecursively(!_showOnAttach);
		}
	}
}
