/*
 * On a hit that passes the tag filter, extends the other object's SpawnObject lifetime by a fixed
 * amount.
 */
using UnityEngine;

internal class ChangeLifetimeSpawnObjectHitModifier: TaggedHitModifier {
	[SerializeField]
	private float _lifetimeDelta = 5f;

	public override bool Modify(WorldObject other, WorldObject me) {
		if (base.Modify(other, me) && other) {
			SpawnObject spawnObject = other.GetComponent<SpawnObject>();
			// A negative _lifetimeDelta shortens the lifetime instead.
			spawnObject.LifeTime += _lifetimeDelta;

			return true;
		}
		return false;
	}
}
