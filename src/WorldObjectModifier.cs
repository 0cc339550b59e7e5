/*
 * Base for components that apply a change to a given world object.
 */
using UnityEngine;
public abstract class WorldObjectModifier : MonoBehaviour
{
    public abstract void Modify(WorldObject worldObject);
}
