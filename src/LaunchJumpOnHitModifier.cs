/*
 * On a tag-filtered hit against an object with one of _affectTags, or any object when that list is
 * empty, replaces the JumpAnimation on an object found in the hierarchy with a fresh one using the
 * configured time and offset.
 */
using UnityEngine;

public class LaunchJumpOnHitModifier: TaggedHitModifier {
	[SerializeField]
	private float _animationTime = 3f;

	[SerializeField]
	private float _offset = 30f;

	[SerializeField]
	private string[] _affectTags = new string[0];

	public override bool Modify(WorldObject other, WorldObject me) {
		if (base.Modify(other, me)) {
			if ((_affectTags.Length == 0) || other.HasAnyTag(_affectTags)) {
				GameObject go = other.gameObject;
				// Climbs from other while the current object has a rigidbody, stopping at the
				// first one without it; e.g. other has a rigidbody and its parent does not, so the
				// jump goes on the parent.
				while (go.rigidbody) {
					Transform parent = go.transform.parent;
					if (parent != null) {
						go = parent.gameObject;
					} else {
						Debug.LogWarning("Could not find not rigidbody in hierarchy to jump");
						return false;
					}
				}

				JumpAnimation oldJumpAnimation = go.GetComponent<JumpAnimation>();
				// The old animation is removed before the new one is added, so the new settings
				// drive the jump.
				Destroy(oldJumpAnimation);

				JumpAnimation jumpAnimation = go.AddComponent<JumpAnimation>();
				jumpAnimation.AnimationTime = _animationTime;
				jumpAnimation.Offset = _offset;

				return true;
			}
		}
		return false;
	}
}
