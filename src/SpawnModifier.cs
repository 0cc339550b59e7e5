/*
 * Base for spawn steps: Modify reports success, and ParentAwake is an optional setup hook.
 */
using UnityEngine;

public abstract class SpawnModifier : MonoBehaviour
{
    public abstract bool Modify(Spawn spawn);

    public virtual void ParentAwake() { }
}
