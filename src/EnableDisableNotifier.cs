/*
 * Turns Unity's enable and disable callbacks into C# events that carry this component. Subclasses
 * can override OnEnabled or OnDisabled to intercept them.
 */
using System;
using UnityEngine;

public class EnableDisableNotifier : MonoBehaviour
{
    public event Action<MonoBehaviour> Enabled;
    public event Action<MonoBehaviour> Disabled;

    void OnEnable()
    {
        OnEnabled(this);
    }

    void OnDisable()
    {
        OnDisabled(this);
    }

    protected virtual void OnEnabled(MonoBehaviour obj)
    {
        // A null check skips raising the event when nobody has subscribed.
        if (Enabled != null) Enabled(obj);
    }

    protected virtual void OnDisabled(MonoBehaviour obj)
    {
        if (Disabled != null) Disabled(obj);
    }
}
