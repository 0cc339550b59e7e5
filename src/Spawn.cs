/*
 * Describes a firing point as a local offset and direction, which the properties turn into world
 * space through the transform cached in Awake. FixedUpdate tracks how fast the muzzle moves so
 * that spawned objects can inherit that motion. Fire and EmitEnabled set an emission flag, and
 * OnBeforeFire lets the modifiers in _beforeFireModifiers veto a shot. Awake also links the
 * magazine back to this spawn, so GlobalMuzzlePosition and the other world properties are usable
 * only after Awake.
 */
using System;
using UnityEngine;

public class Spawn : MonoBehaviour
{
    [SerializeField]
    private Transform _muzzleOffsetResetter;
    [SerializeField]
    private Transform _muzzleDirectionResetter;
    [SerializeField]
    private Vector3 _muzzleOffset;
    [SerializeField]
    private Vector3 _muzzleDirection;
    [SerializeField]
    private Magazine _magazine;
    [SerializeField]
    private bool _ignoreMuzzleVelocity = false;
    [NonSerialized]
    private Transform _transform;
    [NonSerialized]
    private Vector3 _prevGlobalMuzzle;
    [NonSerialized]
    private Vector3 _muzzleVelocity;
    [SerializeField]
    private bool _emitEnabled;
    [NonSerialized]
    private bool _awaken = false;

    [NonSerialized]
    private float _multiplier=1f;

    [SerializeField]
    private SpawnModifier[] _beforeFireModifiers=new SpawnModifier[0];

    /// <summary>
    /// Stops at the first modifier that returns false, so later modifiers are not called. With an
    /// empty array the result is true.
    /// </summary>
    public bool OnBeforeFire()
    {
        foreach (var m in _beforeFireModifiers)
        {
            if (!m.Modify(this)) return false;
        }
        return true;
    }

    public float BoundsOffset { get { return _magazine.BoundsOffset; } }

    /// <summary>
    /// Unity calls Reset in the editor. It recomputes the local muzzle offset and direction from
    /// the two optional resetter transforms and makes any Rigidbody kinematic.
    /// </summary>
    protected virtual void Reset()
    {
        if (_muzzleOffsetResetter != null)
        {
            _muzzleOffset = transform.InverseTransformPoint(_muzzleOffsetResetter.position);
        }
        if (_muzzleDirectionResetter != null)
        {
            // The direction points from the offset muzzle toward the direction resetter, so it
            // depends on the offset assigned just above.
            _muzzleDirection = transform.InverseTransformDirection((_muzzleDirectionResetter.position - transform.TransformPoint(_muzzleOffset)).normalized);
        }

        var r = GetComponent<Rigidbody>();
        if (r != null)
        {
            r.isKinematic = true;
        }
    }

    void Awake()
    {
        _awaken = true;
        foreach (var m in _beforeFireModifiers) m.ParentAwake();
        // The transform must be cached before the next line, because GlobalMuzzlePosition reads
        // _transform.
        _transform = transform;

        // Seeding the previous position keeps the first FixedUpdate from reporting a huge jump in
        // velocity.
        _prevGlobalMuzzle = GlobalMuzzlePosition;
        var r = GetComponent<Rigidbody>();
        if (r != null)
        {
            r.isKinematic = true;
        }

        // _magazine must be assigned in the inspector, because it is dereferenced here.
        _magazine.ParentSpawn = this;
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Uses transform directly, so the gizmo still draws in the editor before Awake has cached
    /// _transform.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        var globalMuzzlePosition = transform.TransformPoint(_muzzleOffset);
        Gizmos.DrawWireSphere(globalMuzzlePosition, 0.2f);
        Gizmos.DrawRay(globalMuzzlePosition,transform.TransformDirection(_muzzleDirection)*10);
    }

    void FixedUpdate()
    {
        var realPosition = GlobalMuzzlePosition;
        // A finite difference: a muzzle that moves 0.1 units in a 0.02-second step reports 5 units
        // per second.
        _muzzleVelocity = (realPosition - _prevGlobalMuzzle) / Time.fixedDeltaTime;
        _prevGlobalMuzzle = realPosition;
    }

    public void Fire(bool enabled)
    {
        _emitEnabled = enabled;
    }

    public Vector3 GlobalMuzzleDirection
    {
        get { return _transform.TransformDirection(_muzzleDirection); }
    }

    public Vector3 GlobalMuzzlePosition
    {
        get { return _transform.TransformPoint(_muzzleOffset); }
    }

    public Vector3 MuzzleVelocity
    {
        // Returns zero when _ignoreMuzzleVelocity is set, so shots do not inherit the muzzle's
        // motion.
        get { return _ignoreMuzzleVelocity ? Vector3.zero : _muzzleVelocity; }
    }

    public bool EmitEnabled
    {
        get { return _emitEnabled; }
        set { _emitEnabled = value; }
    }

    public float Multiplier
    {
        get { return _multiplier; }
        // Negative values are clamped to 0. For example, -2 is stored as 0.
        set { _multiplier = value; if (_multiplier < 0) _multiplier = 0; }
    }


    public Transform Transform { get { return _transform; } }

    public bool Awaken { get { return _awaken; } }

}
