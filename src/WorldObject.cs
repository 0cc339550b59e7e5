/*
 * Ties an entity's sibling components together, relays contacts and keeps string tags and states.
 * Awake hands this object to its children and primes the hit modifiers. Each contact broadcasts
 * HitBy to the other collider, and triggers also apply the hit modifiers once per other object
 * until LateUpdate clears the list. Rigidbody modifiers run every FixedUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WorldObject : MonoBehaviour, IRigidbodyModifierTarget
{
	[SerializeField]
	private string[] _tags = new string[0];
	[SerializeField]
	private HitModifier[] _hitModifiers = new HitModifier[0];
	[SerializeField]
	private RigidbodyModifier[] _rigidbodyModifiers = new RigidbodyModifier[0];
	[SerializeField]
	private List<string> _states;


	/// <summary>
	/// Objects already handled by HitBy since the last LateUpdate, so repeated trigger contacts
	/// don't apply modifiers twice.
	/// </summary>
	private List<WorldObject> _hitBy = new List<WorldObject>();

	public event Action<IEnumerable<string>> StatesAdded;
	

	private Player _player;
    private Health _health;
	private Transform _transform;
	private Rigidbody _rigidbody;

	private InstantiateOnDestroy _onDestroyInstantiator;

	private Collision _collision;


	public Player Player
	{
		get { return _player; }
	}

	public Health Health
	{
		get { return _health; }
	}

	public Transform Transform
	{
		get { return _transform; }
	}

	public Rigidbody Rigidbody
	{
		get { return _rigidbody; }
	}


	public InstantiateOnDestroy OnDestroyInstantiator
	{
		get { return _onDestroyInstantiator; }
	}


	public Collision Collision
	{
		get { return _collision; }
	}


	private void Awake()
	{
		_player = GetComponent<Player>();
		_health = GetComponent<Health>();
		_onDestroyInstantiator = GetComponent<InstantiateOnDestroy>();

		_transform = transform;
		_rigidbody = rigidbody;

		// Reaches this object and all its children; any receiver without a SetWorldObject method
		// is skipped.
		BroadcastMessage("SetWorldObject", this, SendMessageOptions.DontRequireReceiver);

		foreach (HitModifier hitModifier in _hitModifiers)
			hitModifier.ParentAwake();
	}

	private void OnCollisionEnter(Collision collision)
	{
		_collision = collision;

		Collider other = collision.collider;

		other.BroadcastMessage("HitBy", this, SendMessageOptions.DontRequireReceiver);
	}

	private void OnTriggerEnter(Collider other)
	{
		// Triggers carry no Collision, so this clears any value left by an earlier
		// OnCollisionEnter.
		_collision = null;

		other.BroadcastMessage("HitBy", this, SendMessageOptions.DontRequireReceiver);

		WorldObject otherWorldObject = other.GetComponent<WorldObject>();
		// GetComponent gives null when the other collider has no WorldObject, and HitBy then
		// ignores it.
		HitBy(otherWorldObject);
	}

	private void HitBy(WorldObject other)
	{
		if (other && !_hitBy.Contains(other))
		{
			foreach (HitModifier hitModifier in _hitModifiers)
				hitModifier.Modify(other, this);

			_hitBy.Add(other);
		}
	}

	private void LateUpdate()
	{
		_hitBy.Clear();
	}


	public bool HasAnyTag(string[] tags)
	{
		foreach (string tag in tags)
			if (_tags.Any(t => t == tag))
				return true;

		return false;
	}


	public void AddStates(IEnumerable<string> statesToAdd)
	{
		// Materialises the input once so a lazy sequence isn't enumerated twice; an input that is
		// already a string array is reused as is.
		IEnumerable<string> statesToAddArray = statesToAdd as string[] ?? statesToAdd.ToArray();

		// Only states not already present are appended, while the event and the message still
		// receive the full input.
		IEnumerable<string> addingStates = statesToAddArray.Where(s => !_states.Contains(s));
		_states.AddRange(addingStates);

		OnStatesAdded(statesToAddArray);
		SendMessage("StatesAdded", statesToAdd, SendMessageOptions.DontRequireReceiver);
	}

	protected virtual void OnStatesAdded(IEnumerable<string> obj)
	{
		var handler = StatesAdded;
		if (handler != null) handler(obj);
	}

	public bool HasAnyState(string[] states)
	{
		foreach (string state in states)
			if (_states.Any(t => t == state))
				return true;

		return false;
	}

	public bool HasAnyState(string state)
	{
		return _states.Any(t => t == state);
	}

	public void RemoveStates(IEnumerable<string> triggerStates)
	{
		// List.Remove drops only the first match and ignores states that aren't present.
		foreach (string state in triggerStates)
			_states.Remove(state);
	}


	private void FixedUpdate()
	{
		foreach (RigidbodyModifier rigidbodyModifier in _rigidbodyModifiers)
			rigidbodyModifier.Modify(_rigidbody, this);
	}
}
