/*
 * On a tag-filtered hit against an object with one of _affectTags, or any object when that list is
 * empty, links me and other with a rubber joint instantiated from a prefab. The named animation
 * value in the shared store can block this, and an existing joint between the same two ends is
 * reused instead of duplicated.
 */
using UnityEngine;

/// <summary>
/// Создаёт резиновое соединение на хит
/// </summary>
internal class RubberJointAttachHitModifier: TaggedHitModifier {
	[SerializeField]
	private RubberJointAnimation _rubberJoint;
	
	[SerializeField]
	private AnimationStore _animationStore;
	
	[SerializeField]
	private string _enableAnimationName;
	
	[SerializeField]
	private string[] _affectTags = new string[0];

	/// <summary>
	/// Reads the shared AnimationStore.Instance.
	/// </summary>
	public AnimationStore AnimationStore { get { return AnimationStore.Instance; } }

	public override bool Modify(WorldObject other, WorldObject me) {
		if (base.Modify(other, me) && other) {
			if ((_affectTags.Length == 0) || other.HasAnyTag(_affectTags)) {
				// An empty name skips the check; otherwise a stored value of exactly 0 blocks the
				// joint.
				if (string.IsNullOrEmpty(_enableAnimationName) || (AnimationStore[_enableAnimationName] != 0f)) {
					Transform meTransform = me.Transform;
					Transform otherTransform = other.Transform;
					
					RubberJointAnimation rubber = RubberJointAnimation.GetInstanceByEnds(meTransform, otherTransform);
					// Only a new joint is created and attached; a reused one still makes the hit
					// report true.
					if (rubber == null) {
						rubber = Instantiate(_rubberJoint) as RubberJointAnimation;
						rubber.AttachStart(meTransform);
						rubber.AttachEnd(otherTransform);
					}

					return true;
				}
			}
		}
		return false;
	}
}
