/*
 * Hides the attacher's target while attached: Modify disables its renderer and collider, ModifyEnd
 * re-enables them, and whichever of the two is missing is skipped.
 */
using UnityEngine;

internal class HideAttacherAttachModifier: AttachModifier {
	public override void OnAwake(Attachable attachable) {
		
	}
	
	public override void Modify(Attachable attachable, Attacher attacher) {
		Renderer renderer = attacher.AttachToRenderer;
		if (renderer) {
			renderer.enabled = false;
		}

		Collider collider = attacher.AttachToCollider;
		if (collider) {
			collider.enabled = false;
		}
	}
	
	public override void ModifyUpdate(Attachable attachable, Attacher attacher) {
		
	}
	
	public override void ModifyEnd(Attachable attachable, Attacher attacher) {
		// Re-enabling is unconditional, so a renderer or collider that was already disabled before
		// attaching ends up enabled.
		Renderer renderer = attacher.AttachToRenderer;
		if (renderer) {
			renderer.enabled = true;
		}
		
		Collider collider = attacher.AttachToCollider;
		if (collider) {
			collider.enabled = true;
		}
	}
}
