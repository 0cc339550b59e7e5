using UnityEngine;

/// <summary>
/// Runs when its WorldObject is hit by another.
/// </summary>
public abstract class HitModifier: MonoBehaviour {
	public abstract bool Modify(WorldObject other, WorldObject me);

	public virtual void ParentAwake() {
	}

	protected void ApplyStates(WorldObject worldObject, string[] states) {
		worldObject.AddStates(states);
	}
}
