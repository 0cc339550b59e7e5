/// <summary>
/// Makes the attachable's collider a trigger while attached, so it stops colliding physically, and
/// sets it back to solid in ModifyEnd regardless of its earlier setting.
/// </summary>
internal class SetTriggerAttachModifier: AttachModifier {
	public override void OnAwake(Attachable attachable) {
		
	}
	
	public override void Modify(Attachable attachable, Attacher attacher) {
		attachable.Collider.isTrigger = true;
	}
	
	public override void ModifyUpdate(Attachable attachable, Attacher attacher) {
		
	}
	
	public override void ModifyEnd(Attachable attachable, Attacher attacher) {
		attachable.Collider.isTrigger = false;
	}
}
