/*
 * On a tag-filtered hit, multiplies this object's own scale by _scaleMultiplier; repeated hits
 * compound, e.g. 1.5 twice gives 2.25.
 */
using UnityEngine;

internal class ScaleOnHitModifier : TaggedHitModifier {
	[SerializeField]
	private float _scaleMultiplier = 1f;

	public override bool Modify(WorldObject other, WorldObject me) {
		if (base.Modify(other, me)) {
			me.Transform.localScale *= _scaleMultiplier;

			return true;
		}
		return false;
	}
}
