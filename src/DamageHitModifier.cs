/*
 * On a tag-filtered hit, subtracts _damage from the other object's Health and adds the configured
 * states; an object without Health is left untouched and the hit reports false.
 */
using UnityEngine;

internal class DamageHitModifier : TaggedHitModifier {
	[SerializeField]
	private float _damage = 1;

	[SerializeField]
	private string[] _statesToAdd = new string[0];

	public override bool Modify(WorldObject other, WorldObject me) {
		if (base.Modify(other, me) && other) {
			Health health = other.Health;
			if (health) {
				health.Modify(-_damage);

				other.AddStates(_statesToAdd);

				return true;
			}
		}
		return false;
	}
}
