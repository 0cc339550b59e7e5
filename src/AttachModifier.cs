/*
 * Attachable calls OnAwake from its Awake, Modify on attach, ModifyUpdate each attached frame,
 * ModifyEnd on detach.
 */
using UnityEngine;

public abstract class AttachModifier: MonoBehaviour {
	public abstract void OnAwake(Attachable attachable);

	public abstract void Modify(Attachable attachable, Attacher attacher);

	public abstract void ModifyUpdate(Attachable attachable, Attacher attacher);

	public abstract void ModifyEnd(Attachable attachable, Attacher attacher);
}
