/*
 * Turns a spawn by a random angle about the world up axis and always reports success.
 */
using UnityEngine;
using Random = UnityEngine.Random;

class RotationSpawnModifier : SpawnModifier
{
    public override bool Modify(Spawn spawn)
    {
        spawn.Transform.Rotate(Vector3.up, Random.Range(0f, 360f));
        return true;
    }
}
