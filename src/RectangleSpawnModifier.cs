/*
 * Places a spawn at a random horizontal point inside the rectangle spanned by two marker
 * transforms, retrying until the map check passes and giving up with false after 1000 tries.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

class RectangleSpawnModifier : SpawnModifier
{
    [SerializeField]
    private Transform _min;

    [SerializeField]
    private Transform _max;

    [SerializeField]
    private bool _ignoreBounds;

    [SerializeField]
    private bool _ignoreSpawnDistance;

    private Vector3 _minPos;
    private Vector3 _maxPos;

    /// <summary>
    /// The corner positions are cached once here, so ParentAwake must run before Modify, and moving
    /// the markers later has no effect on where spawns land.
    /// </summary>
    public override void ParentAwake()
    {
        base.ParentAwake();

        _minPos = _min.position;
        _maxPos = _max.position;
    }

    public override bool Modify(Spawn spawn)
    {
        Vector3 targetPosition;
        int safetyNetCount = 0;

        do
        {
            safetyNetCount++;

            if (safetyNetCount > 1000)
            {
                Debug.LogError("Could not find valid position for spawn in 1000 tries." + this);
                return false;
            }

            float x = Random.Range(_minPos.x, _maxPos.x);
            float z = Random.Range(_minPos.z, _maxPos.z);

            // The y of 0 is used only for the map check; the spawn's own height is put back below.
            targetPosition = new Vector3(x, 0, z);
        }
        while (!Map.Check(targetPosition, spawn.BoundsOffset, _ignoreBounds, _ignoreSpawnDistance));

        targetPosition.y = spawn.Transform.position.y;
        spawn.Transform.position = targetPosition;

        return true;
    }
}
