/*
 * Physics-driven player: Awake caches components and publishes the static instance, Start
 * registers with PlayerInput, which then feeds Move a 2D input vector applied as a horizontal
 * force. Stop either zeroes velocity at once or fades it linearly over a delay in a coroutine.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Player : Mobile, IPlayerMobileReceiver {
	/// <summary>
	/// Set in Awake, so the last Player to wake becomes the instance.
	/// </summary>
	public static Player instance;

	private Rigidbody _rigidbody;
	private Transform _transform;
	private WorldObject _worldObject;

	[SerializeField]
	private float _inputMultiplier = 1f;
	/// <summary>
	/// Not serialized; scales the force together with _inputMultiplier.
	/// </summary>
	private float _controlMultiplier = 1f;

	public bool MovementBlocked { get; set; }

	public Transform Transform { get { return _transform; } }
	public WorldObject WorldObject { get { return _worldObject; } }

	public float InputMultiplier { 
		get { return _inputMultiplier; } 
		set { _inputMultiplier = value; }
	}

	public float ControlMultiplier {
		get { return _controlMultiplier; }
		set { _controlMultiplier = value; }
	}

	protected override void Awake() {
		instance = this;

		_transform = transform;
		_rigidbody = rigidbody;
		_worldObject = GetComponent<WorldObject>();
	}

	protected override void Reset() {
		Rigidbody rb = rigidbody;
		if (rb) {
			rb.isKinematic = false;
			// Freezing Y keeps the player in the horizontal plane that Move pushes along.
			rb.constraints = RigidbodyConstraints.FreezePositionY;
		}
	}

	protected override void Start() {
		AttachPlayerInput();
	}

	private void AttachPlayerInput() {
		PlayerInput playerInput = PlayerInput.instance;
		if (playerInput) {
			playerInput.RegisterPlayerMobileReceiver(this);
		}
	}

	public void Move(Vector2 movementVector) {
		if (MovementBlocked) return;

		// Input y maps to world z; world y stays 0.
		Vector3 delta = new Vector3(movementVector.x, 0, movementVector.y);
		if (_rigidbody) {
			// Example: input (1, 0) with multipliers 2 and 0.5 gives a force of (1, 0, 0).
			_rigidbody.AddForce(delta * (_inputMultiplier * _controlMultiplier));
		}
	}

	public Vector3 GetDelta(Vector3 position) {
		// Vector pointing from the player to the given position.
		return position - _transform.position;
	}

	public void Stop(float stopDelay) {
		if (stopDelay <= 0f) {
			_rigidbody.velocity = Vector3.zero;
		} else {
			StartCoroutine(StopPlayerSmoothly(stopDelay));
		}
	}

	private IEnumerator StopPlayerSmoothly(float stopDelay) {
		float time = 0f;
		Vector3 initialVelocity = _rigidbody.velocity;

		while (time <= stopDelay) {
			// Linear fade: with stopDelay 1 and time 0.25 the velocity is 75% of its starting
			// value; setting it each frame overrides other velocity changes during the fade.
			_rigidbody.velocity = (1f - time / stopDelay) * initialVelocity;

			time += Time.deltaTime;

			yield return null;
		}

		// Time usually overshoots stopDelay on the last frame, so the exact zero is set after the
		// loop.
		_rigidbody.velocity = Vector3.zero;
	}
}
