/*
 * Launches a rigidbody object from a magazine. Init turns the object toward the fire direction and
 * adds a random speed plus the parent's velocity. Each physics step applies the rigidbody
 * modifiers and destroys the object once it is farther than _maxRange from the player. Update ends
 * the object after _lifeTime seconds, either by destroying it or by broadcasting
 * _destroyWithMessage.
 */
using UnityEngine;

public class SpawnObject : MonoBehaviour, IRigidbodyModifierTarget
{
    /// <summary>
    /// A _maxRange of 0 turns off the range check. _startSpeedRandom only widens the speed upward
    /// from _startSpeed.
    /// </summary>
    [SerializeField]
    private float _maxRange,_startSpeed = 100f,_startSpeedRandom;

    [SerializeField]
    private RigidbodyModifier[] _rigidbodyModifiers = new RigidbodyModifier[0];

    /// <summary>
    /// A value of 0 or less means the object never times out.
    /// </summary>
    [SerializeField]
    private float _lifeTime;
    [SerializeField]
    private string _destroyWithMessage;

    [SerializeField]
    private float _boundsOffset = 4f;

    private Transform _transform;
    private Rigidbody _rigidbody;
    private float _awakeTime;
    private WorldObject _parentWorldObject;

    public float LifeTime { get { return _lifeTime; } set { _lifeTime = value; } }

    public Vector3 Position
    {
        get { return _transform.position; }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        if (_transform != null)
            Gizmos.DrawRay(_transform.position, _transform.forward);
    }

    void Awake()
    {
        _transform = transform;
        if (rigidbody)
        {
            _rigidbody = rigidbody;
        }
        _awakeTime = Time.time;
    }

    void FixedUpdate()
    {
        // Modifiers run only if a Rigidbody was found in Awake.
        foreach (var modifier in _rigidbodyModifiers)
            if (_rigidbody)
                modifier.Modify(_rigidbody, this);

        if (Player.instance != null)
        {
            Vector3 delta = Player.instance.GetDelta(_transform.position);
            if (_maxRange > 0 && delta.magnitude > _maxRange)
                Destroy(gameObject);
        }
    }

    void Update()
    {
        // With a lifetime of 2 and an awake time of 10, BeginDestroy runs on every frame after
        // time 12 until the object is gone.
        if (_lifeTime > 0 && _lifeTime < (Time.time - _awakeTime)) BeginDestroy();
    }

    void BeginDestroy()
    {
        // With no message set, the object is destroyed at once. Otherwise the message is broadcast
        // to this object and its children, and no receiver is required.
        if (string.IsNullOrEmpty(_destroyWithMessage))
            Destroy(gameObject);
        else
            BroadcastMessage(_destroyWithMessage, SendMessageOptions.DontRequireReceiver);
    }

    public void Init(Magazine magazine, Vector3 fireDirection, Vector3 parentVelocity)
    {
        _parentWorldObject = magazine.WorldObject;
        transform.rotation = Quaternion.LookRotation(fireDirection);
        if (rigidbody)
        {
            var r = rigidbody;
            // With a start speed of 100 and a random range of 20, the speed is 100 to 120 along
            // fireDirection, and the parent velocity is added to that.
            Vector3 velocity = fireDirection * Random.Range(_startSpeed, _startSpeed + _startSpeedRandom) + parentVelocity;
            // Kinematic bodies are left unchanged, so only the rotation applies to them.
            if (!r.isKinematic)
                r.velocity += velocity;
        }
    }


    public Transform Transform { get { return _transform; } }

    public float BoundsOffset { get { return _boundsOffset; } }
}
