/*
 * Base with an empty overridable Awake that subclasses can extend through base.Awake.
 */
using UnityEngine;

public abstract class Manager : MonoBehaviour
{
    protected virtual void Awake()
    {
    }
}
