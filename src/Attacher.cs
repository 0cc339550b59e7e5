using UnityEngine;

/// <summary>
/// What Attachables attach to; _attachTo is the part that they attach to.
/// </summary>
public class Attacher: MonoBehaviour {
	[SerializeField]
	private Transform _attachTo;

	public Transform Transform { get { return transform; } }
	public Transform AttachToTransform { get { return _attachTo; } }
	public Renderer AttachToRenderer { get { return _attachTo.GetComponent<Renderer>(); } }
	public Collider AttachToCollider { get { return _attachTo.GetComponent<Collider>(); } }
}
