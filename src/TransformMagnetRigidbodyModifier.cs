/*
 * Magnet whose target is a transform set in the inspector; if none is assigned, Modify skips.
 */
using UnityEngine;

class TransformMagnetRigidbodyModifier : MagnetRigidbodyModifier
{
    [SerializeField]
    private Transform _magnetTransform;

    protected override Transform MagnetTarget
    {
        get
        {
            return _magnetTransform;
        }
    }
}
