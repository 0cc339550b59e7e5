/*
 * Places a spawn at a random point in a ring around a configured transform on the horizontal
 * plane, retrying until the map accepts the point. With no transform assigned, the spawn object is
 * destroyed and false is returned. After 1000 rejected tries it logs an error and returns false,
 * and the spawn stays where it was.
 */
using UnityEngine;
using Random = UnityEngine.Random;

class TransformRangeSpawnModifier : SpawnModifier
{
    [SerializeField]
    private bool _ignoreBounds;

    [SerializeField]
    private Transform _targetTransform;

    [SerializeField]
    private float _minRange = 1f;

    [SerializeField]
    private float _maxRange = 10f;

    public override bool Modify(Spawn spawn)
    {
        // Negative minimum ranges are clamped to 0, which turns the ring into a full disc.
        float minRange = _minRange;

        if (minRange < 0)
        {
            minRange = 0f;
        }

        if (_targetTransform)
        {
            Vector3 centerPosition = _targetTransform.position;
            Vector3 targetPosition;
            int safetyNetCount = 0;

            do
            {
                safetyNetCount++;

                if (safetyNetCount > 1000)
                {
                    Debug.LogError("Could not find valid position for spawn in 1000 tries.\r\n" + this);
                    return false;
                }

                float angle = Random.value * Mathf.PI * 2;

                float radiusRatio = Random.value;

                // Sampling the squared radius evenly spreads points evenly over the ring's area;
                // for example, min 2, max 4 and ratio 0.25 give sqrt(0.25 * 12 + 4) = sqrt(7) ≈
                // 2.65.
                float radius = Mathf.Sqrt(radiusRatio * (_maxRange * _maxRange - minRange * minRange) + minRange * minRange);

                float x = Mathf.Cos(angle) * radius;
                float z = Mathf.Sin(angle) * radius;

                targetPosition = centerPosition + new Vector3(x, 0, z);
            }
            while (!Map.Check(targetPosition, spawn.BoundsOffset, _ignoreBounds));

            // The spawn keeps its own height; only x and z are moved.
            targetPosition.y = spawn.Transform.position.y;
            spawn.Transform.position = targetPosition;
        }
        else
        {
            Object.Destroy(spawn.gameObject);
            return false;
        }

        return true;
    }
}
