/*
 * Lets a spawn go ahead only while the player's current health is below the configured maximum,
 * and returns false when there is no player or world object.
 */
using UnityEngine;

internal class HealthLimitModifier : SpawnModifier
{
    [SerializeField]
    private float _maxHealth = 4f;

    public override bool Modify(Spawn spawn)
    {
        Player player = Player.instance;

        if (player)
        {
            WorldObject worldObject = player.WorldObject;

            if (worldObject)
            {
                Health health = worldObject.Health;
                return health.Value < _maxHealth;
            }
        }

        return false;
    }
}
