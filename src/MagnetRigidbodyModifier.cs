/*
 * Pulls a rigidbody toward a target transform that subclasses supply, with a force that falls off
 * with distance according to the chosen mode. Modify reads the target once per call. It skips the
 * call when the target is missing or lies beyond the optional range. Otherwise it adds force along
 * the normalized offset.
 */
using UnityEngine;

public abstract class MagnetRigidbodyModifier : RigidbodyModifier
{
    private enum ForceType
    {
        Constant,
        Inverse,
        InverseSquare
    }

    [SerializeField]
    private ForceType _forceType;

    [SerializeField]
    private float _force = 1f;

    [SerializeField]
    private float _deltaMultiplier = 1f;

    [SerializeField]
    private float _maxDelta;

    protected abstract Transform MagnetTarget { get; }

    public override void Modify(Rigidbody rigidbody, IRigidbodyModifierTarget target)
    {
        Transform magnetTarget = MagnetTarget;

        if (!magnetTarget)
        {
            return;
        }

        Vector3 delta = magnetTarget.position - target.Transform.position;

        // A zero or negative _maxDelta turns off the range cut-off.
        if (_maxDelta > 0 && delta.magnitude > _maxDelta)
        {
            return;
        }

        float distance;

        // Example with offset length 3, multiplier 2 and _force 12: Inverse divides by 6 to give
        // 2, InverseSquare divides by 36, and Constant always divides by 1.
        switch (_forceType)
        {
            case ForceType.Inverse:
                distance = (delta * _deltaMultiplier).magnitude;
                break;
            case ForceType.InverseSquare:
                distance = (delta * _deltaMultiplier).sqrMagnitude;
                break;
            default:
                distance = 1f;
                break;
        }

        // Stops a division by zero when the target sits exactly on the rigidbody.
        if (distance == 0f)
        {
            distance = 0.001f;
        }

        rigidbody.AddForce(delta.normalized * _force / distance);
    }
}
