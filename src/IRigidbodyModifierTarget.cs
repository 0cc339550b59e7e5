using UnityEngine;

/// <summary>
/// An object whose rigidbody the rigidbody modifiers push.
/// </summary>
public interface IRigidbodyModifierTarget
{
    Transform Transform { get; }
}
