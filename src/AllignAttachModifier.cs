/*
 * Snaps the attachable onto the attacher's position and rotation on attach; afterwards
 * ModifyUpdate copies the attachable's pose back onto the attacher's AttachToTransform.
 */
using UnityEngine;

internal class AllignAttachModifier: AttachModifier {
	public override void OnAwake(Attachable attachable) {
		
	}
	
	public override void Modify(Attachable attachable, Attacher attacher) {
		attachable.Transform.position = attacher.Transform.position;
		attachable.Transform.rotation = attacher.Transform.rotation;
	}
	
	public override void ModifyUpdate(Attachable attachable, Attacher attacher) {
		// The copy direction is reversed from Modify: here the attacher's target follows the
		// attachable, not the other way round.
		attacher.AttachToTransform.position = attachable.Transform.position;
		attacher.AttachToTransform.rotation = attachable.Transform.rotation;
	}
	
	public override void ModifyEnd(Attachable attachable, Attacher attacher) {
		
	}
}
