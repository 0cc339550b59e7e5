/*
 * Pushes a rigidbody along its target's forward direction, scaled by _force.
 */
using UnityEngine;

internal class ForwardForceRigidbodyModifier: RigidbodyModifier {
	[SerializeField]
	private float _force = 1f;
	
	public override void Modify(Rigidbody rigidbody, IRigidbodyModifierTarget target) {
		rigidbody.AddForce(target.Transform.forward * _force);
	}
}
