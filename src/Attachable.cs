/*
 * Holds at most one attacher at a time and relays each phase to every modifier in _modifiers
 * order, passing itself and the current attacher.
 */
using UnityEngine;

/// <summary>
/// Something that attaches to an Attacher; its modifiers act on each attach, update and detach.
/// </summary>
public class Attachable: MonoBehaviour {
	[SerializeField]
	private AttachModifier[] _modifiers = new AttachModifier[0];

	private Attacher _attacher;

	public Transform Transform { get { return transform; } }
	public GameObject GameObject { get { return gameObject; } }
	public Collider Collider { get { return GetComponent<Collider>(); } }

	private void Awake() {
		foreach (AttachModifier modifier in _modifiers) {
			modifier.OnAwake(this);
		}
	}

	public void Attach(Attacher attacher) {
		// Attaching again first ends the previous attachment, so ModifyEnd runs on the old
		// attacher before Modify on the new; re-attaching to the same one runs both.
		Detach();
		_attacher = attacher;
		foreach (AttachModifier modifier in _modifiers) {
			modifier.Modify(this, attacher);
		}
	}

	private void Update() {
		// Once the attacher is destroyed this test fails, so updates stop and Detach skips
		// ModifyEnd as well.
		if (_attacher) {
			foreach (AttachModifier modifier in _modifiers) {
				modifier.ModifyUpdate(this, _attacher);
			}
		}
	}

	public void Detach() {
		if (_attacher) {
			foreach (AttachModifier modifier in _modifiers) {
				modifier.ModifyEnd(this, _attacher);
			}
			_attacher = null;
		}
	}
}
