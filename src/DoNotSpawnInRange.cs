/*
 * Tracks every enabled component in a shared static list so that Check can report whether a
 * position lies farther than each one's range, measured horizontally only.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoNotSpawnInRange : MonoBehaviour
{
    private Transform _transform;
    [SerializeField]
    private float _range = 1;

    static List<DoNotSpawnInRange> _instances = new List<DoNotSpawnInRange>();
    static void Register(DoNotSpawnInRange doNotSpawnInRange)
    {
        // The Contains check keeps each component listed at most once.
        if (!_instances.Contains(doNotSpawnInRange))
        {
            _instances.Add(doNotSpawnInRange);
        }
    }
    static void UnRegister(DoNotSpawnInRange doNotSpawnInRange)
    {
        _instances.Remove(doNotSpawnInRange);
    }

    void Awake()
    {
        _transform = transform;
    }
    /// <summary>
    /// List.Remove on a component that is not listed does nothing.
    /// </summary>
    void OnDestroy()
    {
        UnRegister(this);
    }
    void OnEnable()
    {
        Register(this);
    }
    void OnDisable()
    {
        UnRegister(this);
    }

    /// <summary>
    /// Returns true when no components are registered.
    /// </summary>
    public static bool Check(Vector3 position)
    {
        foreach (var doNotSpawnInRange in _instances)
        {
            if (!doNotSpawnInRange.CheckPosition(position))
            {
                return false;
            }
        }
        return true;
    }

    bool CheckPosition(Vector3 position)
    {
        var myPosition = _transform.position;
        // Vector3 is a struct, so this flattening leaves the caller's value unchanged.
        position.y = myPosition.y; // don't bother checking vertical distance
        // With range 1, an offset of (1, 5, 0) becomes (1, 0, 0), whose magnitude 1 is not greater
        // than 1, so the position is blocked.
        return (position - myPosition).magnitude > _range;
    }
}
