/*
 * Slows the rigidbodies of world objects that enter this collider or trigger, and restores their
 * speed on exit or when this component is disabled. Entry filtering rejects objects without a
 * WorldObject, the player when flagged, and tag mismatches. A coroutine then records a
 * SlowingObject snapshot in _affectedObjects and divides the velocities, either at once or eased
 * in over _slowDelay seconds. Removing an entry is the shared stop signal: exit and disable remove
 * it before restoring, and the easing loop checks for it each physics step.
 */
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class SlowObjectsModifier : MonoBehaviour
{
    /// <summary>
    /// Divisor for linear and angular velocity; 20 leaves an object at one twentieth of its speed.
    /// </summary>
    [SerializeField]
    private float _slowMultiplier = 20;

    [SerializeField]
    private float _restoreSpeedMultiplier = 1;

    /// <summary>
    /// Seconds over which the slow eases in; zero or less applies the full slow on entry.
    /// </summary>
    [SerializeField]
    private float _slowDelay;

    [SerializeField]
    private bool _ignorePlayer = true;

    /// <summary>
    /// Chooses how velocity is set when an object leaves; None leaves it as physics made it.
    /// </summary>
    [SerializeField]
    private RestoreSpeedType _restoreSpeed;

    [SerializeField]
    private bool _ignoreTags;

    /// <summary>
    /// When empty, no tag filtering happens; otherwise _ignoreTags true skips objects with any
    /// listed tag, and false affects only objects that have one.
    /// </summary>
    [SerializeField]
    private string[] _tags = new string[0];

    private enum RestoreSpeedType
    {
        None,
        StartSpeed,
        StartSpeedMagnitude,
        PhysicsSpeed
    }

    /// <summary>
    /// Snapshot taken at entry of velocity, angular velocity and time, plus the divisor currently
    /// applied.
    /// </summary>
    private class SlowingObject
    {
        private readonly WorldObject _worldObject;
        private float _startTime;
        private Vector3 _startVelocity;
        private Vector3 _startAngularVelocity;
        /// <summary>
        /// Starts at 1, meaning no slow is applied; PhysicsSpeed restore multiplies by it to undo
        /// the slow.
        /// </summary>
        private float _currentSlowMultiplier = 1f;

        public SlowingObject(WorldObject worldObject)
        {
            _worldObject = worldObject;

            Rigidbody rigidbody = worldObject.Rigidbody;
            _startVelocity = rigidbody.velocity;
            _startAngularVelocity = rigidbody.angularVelocity;

            _startTime = Time.time;
        }

        public float CurrentSlowMultiplier
        {
            get
            {
                return _currentSlowMultiplier;
            }
            set
            {
                _currentSlowMultiplier = value;
            }
        }

        public float StartTime
        {
            get
            {
                return _startTime;
            }
        }

        public Vector3 StartVelocity
        {
            get
            {
                return _startVelocity;
            }
        }

        public Vector3 StartAngularVelocity
        {
            get
            {
                return _startAngularVelocity;
            }
        }
    }

    /// <summary>
    /// Holds one entry per object. A second enter without an exit leaves the entry as it is.
    /// </summary>
    private Dictionary<WorldObject, SlowingObject> _affectedObjects = new Dictionary<WorldObject, SlowingObject>();

    private void OnCollisionEnter(Collision collision)
    {
        WorldObject worldObject = collision.gameObject.GetComponent<WorldObject>();

        // Objects without a WorldObject are never tracked, and neither is the player while
        // _ignorePlayer is set.
        if (!worldObject || (worldObject.Player && _ignorePlayer))
        {
            return;
        }

        bool sharesTag = worldObject.HasAnyTag(_tags);

        if (_tags.Length > 0)
        {
            // we are ignoring tags and this share one OR
            // we are NOT ignoring tags and this does NOT shatr one

            if (_ignoreTags && sharesTag ||
                !_ignoreTags && !sharesTag)
            {
                // then DON'T affect it
                return;
            }
        }

        // The coroutine itself also skips objects that lack a rigidbody or are already tracked.
        StartCoroutine(AffectObject(worldObject));
    }

    /// <summary>
    /// Same filtering as collision entry, for trigger colliders.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        WorldObject worldObject = other.gameObject.GetComponent<WorldObject>();

        if (!worldObject || (worldObject.Player && _ignorePlayer))
        {
            return;
        }

        bool sharesTag = worldObject.HasAnyTag(_tags);

        if (_tags.Length > 0)
        {
            // we are ignoring tags and this share one OR
            // we are NOT ignoring tags and this does NOT shatr one

            if (_ignoreTags && sharesTag ||
                !_ignoreTags && !sharesTag)
            {
                // then DON'T affect it
                return;
            }
        }

        StartCoroutine(AffectObject(worldObject));
    }

    private void OnCollisionExit(Collision collision)
    {
        UnSlow(collision.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        UnSlow(other.gameObject);
    }

    /// <summary>
    /// Objects with no WorldObject end in the null check of the overload below.
    /// </summary>
    private void UnSlow(GameObject wo)
    {
        UnSlow(wo.GetComponent<WorldObject>());
    }

    private void UnSlow(WorldObject worldObject)
    {
        if (!worldObject)
        {
            return;
        }

        SlowingObject slowingObject;

        // Objects never tracked, because they were filtered out or had no rigidbody, pass through
        // with no change.
        if (_affectedObjects.TryGetValue(worldObject, out slowingObject))
        {
            // Removing the entry before restoring also makes a running ease-in coroutine stop at
            // its next step instead of slowing the object again.
            _affectedObjects.Remove(worldObject);

            Rigidbody rigidbody = worldObject.Rigidbody;

            if (rigidbody)
            {
                switch (_restoreSpeed)
                {
                    case RestoreSpeedType.StartSpeed:
                        rigidbody.velocity = slowingObject.StartVelocity * _restoreSpeedMultiplier;
                        rigidbody.angularVelocity = slowingObject.StartAngularVelocity * _restoreSpeedMultiplier;
                        break;
                    case RestoreSpeedType.StartSpeedMagnitude:
                        // Keeps the current direction but gives back the entry speed; a zero
                        // current velocity normalizes to zero and stays zero.
                        rigidbody.velocity = rigidbody.velocity.normalized * slowingObject.StartVelocity.magnitude * _restoreSpeedMultiplier;
                        rigidbody.angularVelocity = rigidbody.angularVelocity.normalized * slowingObject.StartAngularVelocity.magnitude * _restoreSpeedMultiplier;
                        break;
                    case RestoreSpeedType.PhysicsSpeed:
                        // Example: a divisor of 20 and a current speed of 0.5 give 0.5 * 20 * 1 =
                        // 10 with a restore multiplier of 1.
                        float slowMultiplier = slowingObject.CurrentSlowMultiplier;
                        rigidbody.velocity *= slowMultiplier * _restoreSpeedMultiplier;
                        rigidbody.angularVelocity *= slowMultiplier * _restoreSpeedMultiplier;
                        break;
                }
            }
        }
    }

    private IEnumerator AffectObject(WorldObject worldObject)
    {
        Rigidbody rig = worldObject.Rigidbody;

        // A second entry while an object is already tracked does nothing, so one object is never
        // slowed twice.
        if (rig && !_affectedObjects.ContainsKey(worldObject))
        {
            if (_slowDelay <= 0)
            {
                _affectedObjects.Add(worldObject, new SlowingObject(worldObject) { CurrentSlowMultiplier = _slowMultiplier });

                rig.velocity /= _slowMultiplier;
                rig.angularVelocity /= _slowMultiplier;
            }
            else
            {
                // Starting the divisor at 1 means the first step has nothing to undo.
                SlowingObject slowingObject = new SlowingObject(worldObject) { CurrentSlowMultiplier = 1f };
                _affectedObjects.Add(worldObject, slowingObject);

                // The loop ends once the eased divisor reaches _slowMultiplier, which happens when
                // the elapsed time reaches _slowDelay.
                while (slowingObject.CurrentSlowMultiplier != _slowMultiplier)
                {
                    if (!_affectedObjects.ContainsKey(worldObject))
                    {
                        yield break;
                    }

                    if (rig)
                    {
                        float startTime = slowingObject.StartTime;

                        // Example: delay 2, slow 20 and 1 second elapsed give t = 0.5, eased 0.25,
                        // divisor 1 + 19 * 0.25 = 5.75.
                        float newSlow = Mathf.Lerp(1f, _slowMultiplier, iTween.easeInQuad(0f, 1f, Mathf.Clamp01((Time.time - startTime) / _slowDelay)));

                        // Multiplying by the old divisor first undoes the previous step, so
                        // divisors do not compound, while velocity changes made by physics in
                        // between are kept.
                        rig.velocity *= slowingObject.CurrentSlowMultiplier;
                        rig.angularVelocity *= slowingObject.CurrentSlowMultiplier;

                        slowingObject.CurrentSlowMultiplier = newSlow;

                        rig.velocity /= newSlow;
                        rig.angularVelocity /= newSlow;
                    }
                    else
                    {
                        // The rigidbody is gone, so the entry is dropped and easing stops.
                        _affectedObjects.Remove(worldObject);
                        yield break;
                    }

                    // One easing step per physics tick.
                    yield return new WaitForFixedUpdate();
                }
            }
        }
    }

    private void OnDisable()
    {
        // Iterates over a copy of the keys because UnSlow removes entries, and changing a
        // Dictionary while enumerating it throws.
        foreach (WorldObject worldObject in _affectedObjects.Keys.ToArray())
        {
            UnSlow(worldObject);
        }

        _affectedObjects.Clear();
    }
}
