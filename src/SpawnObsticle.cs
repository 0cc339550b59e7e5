/*
 * Calls the static Register with itself when enabled, and UnRegister when disabled.
 */
using UnityEngine;

public class SpawnObsticle : MonoBehaviour
{
    private void OnEnable()
    {
        Register(this);
    }
    private static void Register(SpawnObsticle spawnObsticle)
    {
    }

    private void OnDisable()
    {
        UnRegister(this);
    }
    private void UnRegister(SpawnObsticle spawnObsticle)
    {
    }
}
