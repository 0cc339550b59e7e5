/*
 * Passes the configured prefab array to a world object's destroy-time instantiator, and does
 * nothing for objects that have none.
 */
using UnityEngine;

class AddObjectOnDestroyWorldObjectModifier : WorldObjectModifier
{
    [SerializeField]
    private GameObject[] _addObjects = new GameObject[0];

    public override void Modify(WorldObject worldObject)
    {
        InstantiateOnDestroy iod = worldObject.OnDestroyInstantiator;

        if (iod)
        {
            iod.AddObject(_addObjects);
        }
    }
}
