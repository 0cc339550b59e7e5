using UnityEngine;

/// <summary>
/// Turns the target to face TargetTransform and pushes it forward; nothing without a target.
/// </summary>
public abstract class LookAtForceRigidbodyModifier : RigidbodyModifier
{
    [SerializeField]
    private float _force = 1f;

    protected abstract Transform TargetTransform { get; }

    public override void Modify(Rigidbody rigidbody, IRigidbodyModifierTarget target)
    {
        Transform targetTransform = TargetTransform;

        if (!targetTransform)
        {
            return;
        }

        Transform transform = target.Transform;
        transform.rotation = Quaternion.LookRotation(targetTransform.position - transform.position);
        rigidbody.AddForce(transform.forward * _force);
    }
}
