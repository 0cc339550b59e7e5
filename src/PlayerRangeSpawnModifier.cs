/*
 * Places a spawn at a random point in a ring around the player on the horizontal plane, retrying
 * until the map accepts the point. With no player, the spawn object is destroyed and false is
 * returned. After 200 rejected tries it logs an error and returns false, and the spawn stays where
 * it was.
 */
using UnityEngine;
using Random = UnityEngine.Random;

class PlayerRangeSpawnModifier : SpawnModifier
{
    [SerializeField]
    private bool _ignoreBounds;

    [SerializeField]
    private float _minRange = 1f;

    [SerializeField]
    private float _maxRange = 10f;

    public override bool Modify(Spawn spawn)
    {
        float minRange = _minRange;

        if (minRange < 0)
        {
            minRange = 0f;
        }

        if (Player.instance != null)
        {
            Vector3 playerPosition = Player.instance.Transform.position;
            Vector3 targetPosition;
            int safetyNetCount = 0;

            do
            {
                safetyNetCount++;

                if (safetyNetCount > 200)
                {
                    Debug.LogError("Could not find valid position for spawn in 200 tries.\r\n" + this);
                    return false;
                }

                float angle = Random.value * Mathf.PI * 2;

                float radiusRatio = Random.value;

                // The square root of a uniform blend of the squared radii spreads points evenly
                // over the ring's area; for example, min 1, max 10 and ratio 0.5 give sqrt(0.5 *
                // 99 + 1) ≈ 7.1.
                float radius = Mathf.Sqrt(radiusRatio * (_maxRange * _maxRange - minRange * minRange) + minRange * minRange);

                float x = Mathf.Cos(angle) * radius;
                float z = Mathf.Sin(angle) * radius;

                targetPosition = playerPosition + new Vector3(x, 0, z);
            }
            while (!Map.Check(targetPosition, spawn.BoundsOffset, _ignoreBounds));

            // Only x and z come from the sample, so the spawn keeps its own height.
            targetPosition.y = spawn.Transform.position.y;
            spawn.Transform.position = targetPosition;
        }
        else
        {
            Destroy(spawn.gameObject);
            return false;
        }

        return true;
    }
}
