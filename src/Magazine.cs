/*
 * Accumulates fractional shots each frame and fires the whole ones. Each shot copies the prefab at
 * the parent spawn's muzzle, initialises the copy with the muzzle direction and velocity, then
 * passes it through every world-object modifier.
 */
using UnityEngine;

/// <summary>
/// Fires its spawn object from the parent Spawn at _rate shots a second times the spawn's
/// multiplier.
/// </summary>
public class Magazine : MonoBehaviour
{
    [SerializeField]
    private SpawnObject _spawnObjectPrefab;
    [SerializeField]
    private float _rate = 1f;
    [SerializeField]
    private WorldObjectModifier[] _worldObjectModifiers = new WorldObjectModifier[0];

    /// <summary>
    /// Carries the leftover fraction between frames: at rate 3, multiplier 1 and 0.02 s frames it
    /// gains 0.06 a frame and fires on about every 17th.
    /// </summary>
    private float _shots;

    public Spawn ParentSpawn { get; set; }

    public WorldObject WorldObject { get; private set; }

    public float BoundsOffset { get { return _spawnObjectPrefab.BoundsOffset; } }

    private void SetWorldObject(WorldObject worldObject)
    {
        WorldObject = worldObject;
    }

    private void Update()
    {
        // ParentSpawn must be set before the first Update; while emitting is off nothing
        // accumulates.
        if (!ParentSpawn.EmitEnabled) return;

        for (_shots += _rate * ParentSpawn.Multiplier * Time.deltaTime; _shots >= 1f; _shots--)
        {
            // A shot refused by OnBeforeFire is still spent, since the loop's decrement runs on
            // continue.
            if (!ParentSpawn.OnBeforeFire()) continue;

            var spawnObject = (SpawnObject)Instantiate(_spawnObjectPrefab, ParentSpawn.GlobalMuzzlePosition, Quaternion.identity);
            spawnObject.Init(this, ParentSpawn.GlobalMuzzleDirection, ParentSpawn.MuzzleVelocity);

            WorldObject worldObject = spawnObject.GetComponent<WorldObject>();
            foreach (WorldObjectModifier modifier in _worldObjectModifiers)
                modifier.Modify(worldObject);
        }
    }
}
