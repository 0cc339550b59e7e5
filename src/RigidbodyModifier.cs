/*
 * Base for components that apply an effect to a given rigidbody and its target.
 */
using UnityEngine;

public abstract class RigidbodyModifier : MonoBehaviour
{
    public abstract void Modify(Rigidbody rigidbody, IRigidbodyModifierTarget target);
}
